/// <summary>
/// Godot resource paths for the core scenes, held as compile-time constants: game controller,
/// intro, main menu, game, an empty scene and a shader compiler scene.
/// </summary>
public static class Scenes
{
	public const string GAME_CONTROLLER_SCENE_PATH = "res://scenes/core/game_controller.tscn";
	public const string INTRO_SCENE_PATH           = "res://scenes/intro.tscn";
	public const string MAIN_MENU_SCENE_PATH       = "res://scenes/main_menu.tscn";
	public const string GAME_SCENE_PATH            = "res://scenes/game.tscn";
	public const string EMPTY_SCENE_PATH           = "res://scenes/empty.tscn";
	public const string SHADER_COMPILER_PATH       = "res://scenes/shader_compiler.tscn";
}
