/*
 * Exported resource listing the game's Crowd Control effects. When its flag is set, LogJson turns
 * the list into a JSON effect manifest under a fixed game metadata block, and into a
 * semicolon-separated table.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class CrowdControlEffectMapping : Resource
{

    [Export]
    public bool LogJsonOnStart;
    [Export]
    public CCGenericEffect[] Effects;

    public void LogJson()
    {
        // Nothing is built unless LogJsonOnStart is set on the resource.
        if (LogJsonOnStart)
        {
            var meta = new Godot.Collections.Dictionary
            {
                { "meta", new Godot.Collections.Dictionary {
                    { "connector", new Godot.Collections.Array<string>() },
                    { "emulator", "" },
                    { "guide", "" },
                    { "name", "Pratfall" },
                    { "notes", "" },
                    { "patch", false },
                    { "platform", "PC" },
                    { "safename", "" }
                } }
            };
            var jsonDict = new Godot.Collections.Dictionary();
            foreach (var effect in Effects)
            {
                // Entries are keyed by effect Id; disabled and inactive are the inverses of
                // Visible and Sellable, and Morality maps Evil to -1, Good to 1 and anything else
                // to 0.
                jsonDict[effect.Id] = new Godot.Collections.Dictionary
                        {
                            { "category", effect.Categories },
                            { "description", effect.Description },
                            { "disabled", !effect.Visible },
                            { "inactive", !effect.Sellable },
                            { "moral", effect.Morality == CCEffectMorality.Evil ? -1 : (effect.Morality == CCEffectMorality.Good ? 1 : 0) },
                            { "name", effect.DisplayName },
                            { "note", "" },
                            { "price", effect.Price },
                            { "sortName", "" },
                            { "unpoolable", effect.PoolingDisabled }
                        };
            }
            var json = new Godot.Collections.Dictionary
            {
                { "meta", meta["meta"] },
                { "effects", new Godot.Collections.Dictionary
                    {
                        { "game", jsonDict }
                    }
                }
            };
            // Serialized with an empty indent string, so on one line, with keys sorted.
            var jsonText = Json.Stringify(json, "", true);


            // One row per effect, keyed by TricksId.
            var tricksTable = "EventID;Name;Description;Category;Cost\n";
            foreach (var effect in Effects)
            {
                var cats = "";
                // Null categories leave the column empty; several categories are joined with
                // commas.
                if (effect.Categories != null)
                    cats = string.Join(",", effect.Categories);
                // Cost is five times Price, so a price of 20 becomes 100.
                tricksTable += $"{effect.TricksId};{effect.DisplayName};{effect.Description};{cats};{effect.Price * 5}\n";
            }
        }
    }
    
}
