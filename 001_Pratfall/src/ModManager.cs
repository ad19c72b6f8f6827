/*
 * Finds mods in a local mods folder and in subscribed Steam Workshop items, and turns them on or
 * off. Enabling a mod loads its managed assembly into Godot's load context, and instances a root
 * scene from its resource pack. Setup runs once and registers a workshop callback that rescans. It
 * makes sure the folder and enabled_mods.json exist, then scans, then enables listed and AutoLoad
 * mods unless the skip flag is given. Mods holds the latest scan, and LoadedMods holds the
 * directory strings of enabled mods. Each enable or disable rewrites the JSON file from
 * LoadedMods. Most steps swallow exceptions and return quietly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;
using Godot;
using Steamworks;
using FileAccess = Godot.FileAccess;

public static class ModManager {
	/// <summary>
	/// Filled on the first CreateModDirectory call, and not recomputed after that.
	/// </summary>
	public static string ModsDirectory;

	public static bool IsInitialized { get; private set; }
	public static bool IsLoading { get; private set; }

	/// <summary>
	/// Counts directory strings in LoadedMods, not scanned manifests.
	/// </summary>
	public static int EnabledModCount => LoadedMods.Count;

	/// <summary>
	/// Invoked after every completed scan, including rescans started by the workshop callback.
	/// </summary>
	public static Action OnModsLoaded;

	public static bool ShouldLoadMods => !SystemArguments.HasFlag("--qh-skip-mods");
	public static bool ShouldHideModLoaderUi => SystemArguments.HasFlag("--qh-disable-mod-ui");
	
	public static List<ModManifest> Mods { get; private set; } = new(32);
	/// <summary>
	/// Directory paths of enabled mods in enable order; this exact list is what enabled_mods.json
	/// stores.
	/// </summary>
	public static readonly List<string> LoadedMods = new();

	public static void Setup() {
		if (IsInitialized) {
			return;
		}
		// The rescan passes isInitialLoad false, so workshop items without a manifest are not
		// downloaded again from this path.
		Steam.SetupWorkshopCallbacks(() => LoadAllModManifests(false));
		try {
			CreateModDirectory();
			// Writes the current LoadedMods, empty at startup, so a fresh install gets an empty
			// JSON list.
			if (!DoesLoadedModsFileExist()) {
				WriteLoadedModsToFile();
			}
			// Enabling waits for the completion callback because workshop manifests arrive
			// asynchronously. Listed mods go first, then AutoLoad ones. EnableMod rejects
			// duplicates, so a mod that is both listed and AutoLoad loads once.
			LoadAllModManifests(true, delegate {
				if (ShouldLoadMods) {
					LoadEnabledMods();
					LoadAutoLoadMods();
				}
			});
			// May be set before the scan callback has run; an exception above leaves it false, so
			// a later Setup call runs everything again.
			IsInitialized = true;
		} catch {
			return;
		}
	}

	private static void LoadEnabledMods() {
		try {
			Log.Always("Loading enabled mods from file");

			CreateModDirectory();

			// Entries with no matching scanned manifest are skipped. Because EnableMod rewrites
			// the file from LoadedMods, such stale entries vanish once any mod is enabled.
			var enabledMods = ReadLoadedModsFromFile();
			if (enabledMods == null || enabledMods.Count == 0) {
				return;
			}

			foreach (var modDirectory in enabledMods) {
				if (string.IsNullOrEmpty(modDirectory)) continue;
				var manifest = GetModManifestFromDirectory(modDirectory);
				if (manifest != null) {
					EnableMod(manifest);
				}
			}
		} catch {
			return;
		}
	}
	private static void LoadAutoLoadMods() {
		try {
			Log.Always("Loading autoload mods");
			
			CreateModDirectory();

			if (Mods == null || Mods.Count == 0) return;
			foreach (var manifest in Mods) {
				if (manifest != null && manifest.AutoLoad) {
					EnableMod(manifest);
				}
			}
		} catch {
			return;
		}
	}

	/// <summary>
	/// Linear search by exact Directory string; the first match wins.
	/// </summary>
	private static ModManifest GetModManifestFromDirectory(string nodDirectory) {
		if (string.IsNullOrEmpty(nodDirectory)) return null;
		if (Mods == null) return null;
		foreach (var manifest in Mods) {
			try {
				if (manifest.Directory == nodDirectory) {
					return manifest;
				}
			} catch {
				// ignored
			}
		}
		return null;
	}

	public static bool EnableMod(ModManifest manifest) {
		if (manifest == null) return false;
		// An already-enabled mod returns false without touching the file or the scene.
		if (IsModEnabled(manifest)) return false;
		
		CreateModDirectory();

		// The assembly loads before the package, so ModInit runs before the root scene is
		// instanced.
		LoadAssembly(manifest);
		LoadPackage(manifest, Game.RootNode);

		// Recorded even when the assembly or package step failed, since both helpers swallow their
		// errors.
		LoadedMods.Add(manifest.Directory);
		WriteLoadedModsToFile();
		SentryHelper.SetModdingEnabled(EnabledModCount > 0);

		// Playtime is tracked only for workshop mods whose workshop_manifest.json was read.
		if (manifest.IsSteamWorkshopMod && manifest.SteamWorkshopManifest != null) {
			Steam.StartPlaytimeTracking(manifest.SteamWorkshopItem.Id);
		}

		Log.Always($"Enabled mod: {manifest.DirectoryName}");
		return true;
	}
	public static bool DisableMod(ModManifest manifest) {
		if (manifest == null) return false;
		if (!IsModEnabled(manifest)) return false;
		
		CreateModDirectory();

		// This is the reverse of EnableMod: the package nodes are freed before ModDestroy runs and
		// the assembly is dropped.
		UnloadPackage(manifest);
		UnloadAssembly(manifest);

		LoadedMods.Remove(manifest.Directory);
		WriteLoadedModsToFile();
		SentryHelper.SetModdingEnabled(EnabledModCount > 0);

		if (manifest.IsSteamWorkshopMod && manifest.SteamWorkshopManifest != null) {
			Steam.StopPlaytimeTracking(manifest.SteamWorkshopItem.Id);
		}

		Log.Always($"Disabled mod: {manifest.DirectoryName}");
		return true;
	}

	/// <summary>
	/// Matching uses the exact Directory string, so the same folder spelled differently counts as
	/// another mod.
	/// </summary>
	public static bool IsModEnabled(ModManifest manifest) {
		if (manifest == null) return false;
		
		foreach (var modDirectory in LoadedMods) {
			try {
				if (modDirectory == null) continue;
				if (modDirectory == manifest.Directory) {
					return true;
				}
			}
			catch {
				// ignored
			}
		}
		return false;
	}

	private static void LoadAssembly(ModManifest manifest) {
		Log.BlockExceptionHandler = true;
		try {
			if (string.IsNullOrEmpty(manifest.Assembly)) return;
			
			// GlobalizePath turns a Godot virtual path into an OS path; Assembly is relative to
			// the mod folder. For example, "/g/mods/Foo" and "Foo.dll" give "/g/mods/Foo/Foo.dll".
			var fullPath = Path.Combine(ProjectSettings.GlobalizePath(manifest.Directory), manifest.Assembly);
			if (!File.Exists(fullPath)) return;

			// The mod shares the load context that holds the Godot bridge, so its types can be
			// registered as scripts there.
			var godotALC = AssemblyLoadContext.GetLoadContext(typeof(Godot.Bridge.ScriptManagerBridge).Assembly);
			if (godotALC == null) return;
			
			// Attached only for this load, so the mod's dependencies resolve from assemblies
			// already loaded anywhere; it is detached in the finally block.
			godotALC.Resolving += ResolveFromLoadedAssemblies;
			try {
				var loadedAssembly = godotALC.LoadFromAssemblyPath(fullPath);
				try {
					// A failure to register scripts is ignored, so ModInit still runs.
					Godot.Bridge.ScriptManagerBridge.LookupScriptsInAssembly(loadedAssembly);
				} catch { }
				manifest.LoadedAssembly = loadedAssembly;
				manifest.LoadedAssemblyLoadContext = godotALC;
				
				CallModEntryMethod(manifest, "ModInit");
			} finally {
				godotALC.Resolving -= ResolveFromLoadedAssemblies;
			}
		} catch {
			return;
		} finally {
			Log.BlockExceptionHandler = false;
		}
	}
	
	/// <summary>
	/// Matches by simple name only, ignoring version, and returns the first hit across all
	/// contexts.
	/// </summary>
	private static Assembly ResolveFromLoadedAssemblies(AssemblyLoadContext context, AssemblyName assemblyName) {
		foreach (var otherContext in AssemblyLoadContext.All) {
			foreach (var assembly in otherContext.Assemblies) {
				if (assembly.GetName().Name == assemblyName.Name) {
					return assembly;
				}
			}
		}
		return null;
	}
	
	private static void UnloadAssembly(ModManifest manifest) {
		if (manifest == null || manifest.LoadedAssemblyLoadContext == null || manifest.LoadedAssembly == null) {
			return;
		}
		Log.BlockExceptionHandler = true;
		try {
			CallModEntryMethod(manifest, "ModDestroy");
			// If Unload throws, the catch returns before the fields below are cleared, so the
			// manifest keeps its references.
			manifest.LoadedAssemblyLoadContext.Unload();
			manifest.LoadedAssembly = null;
			manifest.LoadedAssemblyLoadContext = null;
			
			// Collect, wait for finalizers, then collect again, so objects released by finalizers
			// are reclaimed too.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		} catch {
			return;
		} finally {
			Log.BlockExceptionHandler = false;
		}
	}
	
	/// <summary>
	/// Looks up a public static method on a type named exactly ModEntry with no namespace, and
	/// calls it with no arguments. Any missing piece makes this a silent no-op, and exceptions from
	/// the mod are swallowed.
	/// </summary>
	private static void CallModEntryMethod(ModManifest manifest, string methodName) {
		Log.BlockExceptionHandler = true;
		try {
			if (manifest.LoadedAssembly == null) return;
			var entryType = manifest.LoadedAssembly.GetType("ModEntry");
			if (entryType == null) return;
			var method = entryType.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
			if (method == null) return;
			method.Invoke(null, null);
		} catch {
			return;
		} finally {
			Log.BlockExceptionHandler = false;
		}
	}
	
	private static void LoadPackage(ModManifest manifest, Node parent) {
		Log.BlockExceptionHandler = true;
		try {
			if (string.IsNullOrEmpty(manifest.PackageName) || !GodotExtensions.IsValid(parent)) return;
			
			try {
				// The pack path is Directory/PackageName; true lets files in the pack replace
				// existing ones.
				ProjectSettings.LoadResourcePack(manifest.Directory + "/" + manifest.PackageName, true);
			} catch { }
			
			
			var rootScene = ResourceLoader.Load("res://" + manifest.DirectoryName + "/root.tscn") as PackedScene;
			if (!GodotExtensions.IsValid(rootScene)) return;
			Node rootNode = rootScene.Instantiate();
			parent.AddChild(rootNode);
			// Stored so UnloadPackage and later rescans can find the instanced node.
			manifest.RootNode = rootNode;
		} catch {
			return;
		} finally {
			Log.BlockExceptionHandler = false;
		}
	}
	private static void UnloadPackage(ModManifest manifest) {
		try {
			if ((manifest == null) || !GodotExtensions.IsValid(manifest.RootNode)) return;
			// Free releases the node immediately rather than at the end of the frame.
			manifest.RootNode.Free();
			manifest.RootNode = null;
		} catch {
			return;
		}
	}

	/// <summary>
	/// Mods is cleared and refilled here. The RootNode and LoadedAssembly of manifests from earlier
	/// scans are copied to the new manifests with the same Directory.
	/// </summary>
	public static void LoadAllModManifests(bool isInitialLoad, Action onComplete = null) {
		Log.Always("Loading all mod manifests");
		IsLoading = true;
		// The snapshot is taken before clearing. Local manifests are added synchronously and
		// workshop ones in the callback, so until it runs Mods holds only local entries and
		// IsLoading stays true.
		var previousMods = new List<ModManifest>(Mods);
		Mods.Clear();
		LoadAllModManifestsFromBuild(Mods);
		LoadAllModManifestsFromSteamWorkshop(isInitialLoad, Mods, () =>
		{
			// Carry-over runs before listeners are notified, so DisableMod on a fresh manifest can
			// still free its node and assembly.
			CarryOverLoadedState(previousMods);
			IsLoading = false;
			OnModsLoaded?.Invoke();
			onComplete?.Invoke();
		});
	}

	/// <summary>
	/// Previous manifests whose directory is gone from the new scan are dropped along with their
	/// loaded state.
	/// </summary>
	private static void CarryOverLoadedState(List<ModManifest> previousMods) {
		foreach (var previous in previousMods) {
			if (previous == null) continue;
			var current = GetModManifestFromDirectory(previous.Directory);
			if (current == null || current == previous) continue;
			current.RootNode = previous.RootNode;
			current.LoadedAssembly = previous.LoadedAssembly;
			current.LoadedAssemblyLoadContext = previous.LoadedAssemblyLoadContext;
		}
	}

	private static void LoadAllModManifestsFromBuild(List<ModManifest> manifests) {
		try {
			CreateModDirectory();
			
			using var modDir = DirAccess.Open(ModsDirectory);
			if (modDir == null) {
				Log.Error("Failed to open mod directory: " + ModsDirectory);
				return;
			}
			
			modDir.ListDirBegin();
			while (true) {
				var fileName = modDir.GetNext();
				// An empty name marks the end of the listing.
				if (string.IsNullOrEmpty(fileName)) break;
				
				if (!modDir.CurrentIsDir()) continue;
				// Skips hidden folders, along with "." and "..".
				if (fileName.StartsWith(".")) continue;
				
				var fullPath = ModsDirectory + "/" + fileName;
				var manifestPath = fullPath + "/manifest.json";
				if (!FileAccess.FileExists(manifestPath)) continue;
				
				try {
					using var manifestFile = FileAccess.Open(manifestPath, FileAccess.ModeFlags.Read);
					if (manifestFile == null) {
						Log.Error("Failed to open manifest: " + manifestPath);
						continue;
					}
					
					var json = manifestFile.GetAsText();
					var manifest = JsonSerializer.Deserialize(json, ModManifestSourceGenerationContext.Default.ModManifest);
					if (manifest == null) continue;
					// With ModsDirectory "/g/mods" and folder "Foo", Directory becomes
					// "/g/mods/Foo" and DirectoryName becomes "Foo".
					manifest.Directory = fullPath;
					manifest.DirectoryName = Path.GetFileName(fullPath);
					manifests.Add(manifest);
				} catch {
					// A malformed manifest skips only this folder.
					continue;
				}
			}
			modDir.ListDirEnd();
		} catch {
			return;
		}
	}

	private static void LoadAllModManifestsFromSteamWorkshop(bool isInitialLoad, List<ModManifest> manifests, Action onComplete) {
		Steam.GetAllSubscribedWorkshopItems(mods => {
			foreach (var mod in mods) {
				try {
					var fullPath = mod.Directory;
					var manifestPath = fullPath + "/manifest.json";

					// A missing manifest means the item is not on disk yet. Only the first load
					// requests a download.
					if (!File.Exists(manifestPath)) {
						if (isInitialLoad) {
							Steam.DownloadWorkshopItem(mod.Id);
						}
						continue;
					}
					
					var json = File.ReadAllText(manifestPath);
					var manifest = JsonSerializer.Deserialize(json, ModManifestSourceGenerationContext.Default.ModManifest);
					if (manifest == null) continue;

					var workshopManifestPath = fullPath + "/workshop_manifest.json";
					if (File.Exists(workshopManifestPath)) {
						var workshopJson = File.ReadAllText(workshopManifestPath);
						manifest.SteamWorkshopManifest = JsonSerializer.Deserialize(workshopJson, SteamWorkshopManifestSourceGenerationContext.Default.SteamWorkshopManifest);
						// replace DirectoryName with the one in the workshop manifest
						manifest.DirectoryName = manifest.SteamWorkshopManifest.FolderName;
					}
					else
					{
						// The mod is still added, keeping the DirectoryName from manifest.json and
						// getting no playtime tracking.
						Log.Error("Failed to find workshop manifest: " + workshopManifestPath);
					}

					manifest.Directory = fullPath;
					manifest.IsSteamWorkshopMod = true;
					manifest.SteamWorkshopItem = mod;
					manifests.Add(manifest);
				}
				catch {
					continue;
				}
			}
			onComplete?.Invoke();
		});
	}
	
	private static void CreateModDirectory() {
		try {
			// Resolution order is the command-line argument, then the editor user data path, then
			// a folder next to the executable.
			if (string.IsNullOrEmpty(ModsDirectory)) {
				var cmdDir = SystemArguments.GetArgFor("--qh-mod-directory");
				if (!string.IsNullOrEmpty(cmdDir)) {
					ModsDirectory = cmdDir;
				}
				else if (Game.IsRunningInEditor()) {
					ModsDirectory = Game.Platform.GetUserDataPath() + "/mods";
				} else {
					ModsDirectory = Path.GetDirectoryName(OS.GetExecutablePath()) + "/mods";
				}

				Log.Always("Using mod directory: " + ModsDirectory);
				if (!DirAccess.DirExistsAbsolute(ModsDirectory)) {
					DirAccess.MakeDirAbsolute(ModsDirectory);
				}
			}
		}
		catch {
			return;
		}
	}
	private static void WriteLoadedModsToFile() {
		try {
			CreateModDirectory();
			var json = JsonSerializer.Serialize(LoadedMods, ModManifestSourceGenerationContext.Default.ListString);
			// Write mode replaces the whole file; if Open returns null, nothing is written.
			using var file = FileAccess.Open(ModsDirectory + "/enabled_mods.json", FileAccess.ModeFlags.Write);
			file?.StoreString(json);
		}
		catch {
			return;
		}
	}
	private static List<string> ReadLoadedModsFromFile() {
		try {
			CreateModDirectory();
			// Returns null when the file is missing, and also on any read or parse error.
			if (!DoesLoadedModsFileExist()) return null;
			using var file = FileAccess.Open(ModsDirectory + "/enabled_mods.json", FileAccess.ModeFlags.Read);
			var json = file.GetAsText();
			return JsonSerializer.Deserialize(json, ModManifestSourceGenerationContext.Default.ListString);
		}
		catch {
			return null;
		}
	}
	private static bool DoesLoadedModsFileExist() {
		try {
			CreateModDirectory();
			return FileAccess.FileExists(ModsDirectory + "/enabled_mods.json");
		}
		catch {
			return false;
		}
	}
}
