/*
 * Lobby visibility ordered from InviteOnly at zero up to Public at two.
 */
using Godot;

public enum LobbyVisibilityMode
{
	InviteOnly = 0,
	Friends = 1,
	Public = 2
}
