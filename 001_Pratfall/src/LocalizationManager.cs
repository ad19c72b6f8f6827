using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Godot;
using FileAccess = Godot.FileAccess;

[JsonSourceGenerationOptions(WriteIndented = true, AllowTrailingCommas = true, ReadCommentHandling= JsonCommentHandling.Skip, PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, NumberHandling=JsonNumberHandling.AllowReadingFromString)]
[JsonSerializable(typeof(Dictionary<string,string>))]
internal partial class LocalizationSourceGenerationContext : JsonSerializerContext;




public partial class LocalizationManager : Node
{
    public const string DEBUG_LOCALE = "debug";
    public const string VALIDATE_LOCALE = "validate";
    public const string USER_LOCALE_PREFIX = "zuser";

    public static LocalizationManager Instance = null;
    public delegate void LocaleChanged(string locale);
    public static event LocaleChanged OnLocalChanged;
    public static string OverrideOsLocale;

    public List<string> AvailableLocales { get; } = new List<string>();

    private string _cachedUserDataPath;

    private readonly Dictionary<string, string> _userLanguageNames = new Dictionary<string, string>();

    public override void _Ready()
    {
        base._Ready();
        Instance = this;
    }

    public override void _Notification(int what)
    {
        base._Notification(what);
        if (what == NotificationTranslationChanged)
        {
            OnLocalChanged?.Invoke(TranslationServer.GetLocale());
        }
    }




    public void LoadUserLocalizations()
    {
        if (Game.Config.AllowUserLocalization && Game.Platform.IsSupportingDirectFileAccess())
        {
            CreateUserDataDirectory();
            CreateTemplateJsonFile();
            LoadJsonFiles();
        }

        UpdateAvailableLocales();
    }

    public bool IsLocaleAvailable(string locale)
    {
        return AvailableLocales.Contains(locale);
    }

    public int GetIndexOfLocale(string locale)
    {
        for (int i = 0; i < AvailableLocales.Count; i++)
        {
            if (AvailableLocales[i].Equals(locale))
                return i;
        }

        return 0;
    }

    public string GetLocaleForIndex(int index)
    {
        if (index < 0 || index >= AvailableLocales.Count)
            return "en";
        return AvailableLocales[index];
    }
    public static string GetComputerLanguage()
    {
        if (string.IsNullOrEmpty(OverrideOsLocale))
        {
            return OS.GetLocaleLanguage();
        }
        else
        {
            return OverrideOsLocale;
        }
    }

    private void CreateUserDataDirectory()
    {
        try
        {
            if (string.IsNullOrEmpty(_cachedUserDataPath))
            {
                var userData = Game.Platform.GetUserDataPath();
                _cachedUserDataPath = userData + "/localization";

                if (!DirAccess.DirExistsAbsolute(_cachedUserDataPath))
                {
                    DirAccess.MakeDirAbsolute(_cachedUserDataPath);
                }
            }
        }
        catch (System.Exception e)
        {
#if DEBUG
            GD.Print($"Error creating localization directory: {e.Message}");
#endif
        }
    }

    private void LoadJsonFiles()
    {
        try
        {
            using var dir = DirAccess.Open(_cachedUserDataPath);
            dir.ListDirBegin();

            for (var file = dir.GetNext(); !string.IsNullOrEmpty(file); file = dir.GetNext())
            {
                try
                {
                    if (dir.CurrentIsDir() || !file.EndsWith(".json"))
                        continue;

                    // Skip the template file
                    var locale = Path.GetFileNameWithoutExtension(file);
                    if (locale.StartsWith("_")) // Skip template and other special files
                        continue;

                    using var jsonFile = FileAccess.Open(_cachedUserDataPath + "/" + file, FileAccess.ModeFlags.Read);
                    if (jsonFile == null)
                        continue;

                    var userLocale = USER_LOCALE_PREFIX + locale;
                    var translation = JsonSerializer.Deserialize(jsonFile.GetAsText(), LocalizationSourceGenerationContext.Default.DictionaryStringString);


                    var translationResource = new Translation();
                    translationResource.Locale = userLocale;
                    foreach (var  (key, value) in translation)
                    {
                        translationResource.AddMessage(key,value);    
                    }
                    

                    TranslationServer.AddTranslation(translationResource);
                    _userLanguageNames[userLocale] = locale;
                }
                catch (System.Exception  e)
                {
#if DEBUG
                    GD.Print($"Error loading localization file {file}: {e.Message}");
#endif
                }
            }

            dir.ListDirEnd();
        }
        catch (System.Exception  e)
        {
#if DEBUG
            GD.Print($"Error accessing localization directory: {e.Message}");
#endif
        }
    }

    public void UpdateAvailableLocales()
    {
        AvailableLocales.Clear();
        AvailableLocales.Add("en");

        foreach (var locale in TranslationServer.GetLoadedLocales())
        {
            AvailableLocales.Add(locale);
        }
    }

    private void CreateTemplateJsonFile()
    {
        try
        {
            var loadedLocales = TranslationServer.GetLoadedLocales();

            if (loadedLocales.Length == 0)
            {
                return;
            }

            // Use the first available locale as the template
            Translation templateTranslation = null;
            foreach (var locale in loadedLocales)
            {
                var translations = TranslationServer.FindTranslations(locale, false);
                if (translations != null && translations.Count > 0)
                {
                    templateTranslation = translations[0];
                    break;
                }
            }

            if (!templateTranslation.IsValid())
            {
                return;
            }

            // Create template dictionary mapping each key to itself
            var templateData = new Dictionary<string, string>(256);

            foreach (var messageKey in templateTranslation.Messages.Keys)
            {
                try
                {
                    var keyString = GetFirstValidString(messageKey.AsStringArray());
                    templateData[keyString] = keyString;
                }
                catch
                {
                    // Skip keys that cannot be read
                    continue;
                }
            }

            // AOT-compatible serialization
            var templateJson = JsonSerializer.Serialize(templateData,LocalizationSourceGenerationContext.Default.DictionaryStringString);
            using var templateFile = FileAccess.Open(_cachedUserDataPath + "/_template.json", FileAccess.ModeFlags.Write);
            templateFile?.StoreString(templateJson);
        }
        catch (System.Exception  e)
        {
#if DEBUG
            GD.Print($"Error creating template file: {e.Message}");
#endif
        }
    }

    public string GetUserLanguageName(string locale)
    {
        return _userLanguageNames.GetValueOrDefault(locale, locale);
    }

    private static string GetFirstValidString(string[] values, string defaultValue = null)
    {
        if (values == null || values.Length == 0)
            return defaultValue;

        foreach (var value in values)
        {
            if (value != null && value.Length > 0)
                return value;
        }

        return defaultValue;
    }
}
