/*
 * Editor tool node that holds an icon output folder, a screenshot-taker scene and a list of item
 * scenes, and offers two inspector buttons. Each item scene is matched to a direct child whose
 * name is derived from the scene's file name.
 */
using Godot;
using System;
using System.Linq;

[Tool]
[GlobalClass]
public partial class IconScreenshotManager : Node3D
{
    [Export] public string TargetPath = "res://assets/icons/";
    [Export] public PackedScene ScreenshotTaker;
    [Export] public PackedScene[] Items;

    [ExportToolButton("Update Scenes")]
    public Callable DoUpdate => Callable.From(UpdateScenes);

    [ExportToolButton("Take Screenshots")]
    public Callable TakeScreenshots => Callable.From(TakeAllScreenshots);

    string GetChildNameOfScene(PackedScene scene)
    {
        string path = scene.ResourcePath;
        var splits = path.Split("/");
        return splits.Last().Replace(".", "_").Replace("_tscn", "");
    }

    Node3D GetChildOfScene(PackedScene scene)
    {
        StringName sceneName = new StringName(GetChildNameOfScene(scene));
        foreach (Node child in GetChildren())
        {
            if (child.Name == sceneName)
            {
                return (Node3D)child;
            }
        }
        // Null means no child carries the derived name, so callers must check before use.
        return null;
    }

    void UpdateScenes()
    {
    }

    void TakeAllScreenshots()
    {
    }
}
