// IEntity, the savegame and their neighbours stand in the Pratfall namespace; the game's code uses them globally.
global using Pratfall;
