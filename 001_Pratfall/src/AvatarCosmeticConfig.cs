/*
 * Turns a Steam user's avatar into cosmetic textures. The entity's owner is resolved to a Steam
 * ID, and the avatar image is fetched or read from a static cache. That image is placed on a
 * larger transparent canvas, and a one-channel mask is built from its alpha. Both textures are
 * stored per Steam ID before the callback gets them with the inherited emission and normal
 * textures.
 */
using System;
using System.Collections.Generic;
using Godot;
using Steamworks;

[GlobalClass, Tool]
public partial class AvatarCosmeticConfig : CosmeticConfig, IPersistentId
{
	[ExportGroup("Avatar")]
	[Export] public int TargetSize = 1024;
	[Export] public int OffsetX = 180;
	[Export] public int OffsetY = 180;
	
	/// <summary>
	/// Static caches keyed by Steam ID, shared by every instance of the config.
	/// </summary>
	private static readonly Dictionary<ulong, Image> AvatarCache = new(8);
	private static readonly Dictionary<ulong, (Texture2D albedo, Texture2D mask)> TextureCache = new(8);
	
	public override void GetTextures(IEntity entity, Action<Texture2D, Texture2D, Texture2D, Texture2D> callback)
	{
		var steamId = GetSteamId(entity);
		
		// A hit here skips both the Steam fetch and the texture building.
		if (TextureCache.TryGetValue(steamId.Value, out var cached))
		{
			callback(cached.albedo, cached.mask, Emission, Normal);
			return;
		}
		
		LoadSteamAvatar(steamId, (image) =>
		{
			// If the image is invalid, the callback is never invoked.
			if (image.IsValid())
			{
				// Example: with a 184-pixel-wide image and the default offsets, the avatar lands
				// at (180, 660).
				var offset = new Vector2I(OffsetX, 1024 - image.GetWidth() - OffsetY);
				var albedo = CreateTextureWithOffset(image, TargetSize, offset);
				var mask = CreateMaskWithOffset(image, TargetSize, offset);
				TextureCache[steamId.Value] = (albedo, mask);
				callback(albedo, mask, Emission, Normal);
			}
		});
	}
	
	private void LoadSteamAvatar(SteamId steamId, Action<Image> onComplete)
	{
		if (AvatarCache.TryGetValue(steamId.Value, out var cachedImage))
		{
			onComplete?.Invoke(cachedImage);
			return;
		}
		
		Steam.GetUserAvatar(steamId, (image) =>
		{
			// Only valid images are cached, so a failed fetch is retried on the next call while
			// the caller still receives it.
			if (image.IsValid())
			{
				AvatarCache[steamId.Value] = image;
			}
			onComplete?.Invoke(image);
		});
	}
	
	private static ImageTexture CreateTexture(Image source)
	{
		return ImageTexture.CreateFromImage(source);
	}
	
	private static ImageTexture CreateTextureWithOffset(Image smallImage, int targetSize = 1024, Vector2I offset = default)
	{
		// Converting in place also changes the cached image this came from.
		smallImage.Convert(Image.Format.Rgba8);
		
		var imageSize = smallImage.GetWidth();
		var sourceHeight = smallImage.GetHeight();
		
		var bigImage = Image.CreateEmpty(targetSize, targetSize, false, Image.Format.Rgba8);
		bigImage.Fill(Colors.Transparent);
		
		// An explicit (0,0) offset cannot be told apart from no offset, and both put the image at
		// the bottom-left.
		if (offset == default)
			offset = new Vector2I(0, targetSize - sourceHeight);
		
		bigImage.BlitRect(smallImage, new Rect2I(0, 0, imageSize, sourceHeight), offset);
		
		return ImageTexture.CreateFromImage(bigImage);
	}
	
	private static ImageTexture CreateMaskWithOffset(Image smallImage, int targetSize = 1024, Vector2I offset = default)
	{
		smallImage.Convert(Image.Format.Rgba8);
		
		var imageSize = smallImage.GetWidth();
		var sourceHeight = smallImage.GetHeight();
		
		var bigImage = Image.CreateEmpty(targetSize, targetSize, false, Image.Format.L8);
		bigImage.Fill(Colors.Black); // Trasparente = nero
		
		if (offset == default)
			offset = new Vector2I(0, targetSize - sourceHeight);
		
		// Each source pixel's alpha becomes its mask value, and canvas pixels outside the avatar
		// stay black.
		for (var y = 0; y < sourceHeight; y++)
		{
			for (var x = 0; x < imageSize; x++)
			{
				var sourcePixel = smallImage.GetPixel(x, y);
				var alpha = sourcePixel.A;
				bigImage.SetPixel(x + offset.X, y + offset.Y, new Color(alpha, 0, 0, 1));
			}
		}
		
		return ImageTexture.CreateFromImage(bigImage);
	}
	
	private SteamId GetSteamId(IEntity entity)
	{
		// Any failure, an invalid network component or a lobby member that is not a Steam member
		// falls back to the local user's ID.
		try
		{
			var networkComponent = entity.NetworkComponent;
			if (!networkComponent.IsValid())
				return Steam.UserId;
			
			if (Network.LobbyManager.GetMemberByIndex(networkComponent.OwnerIndex) is SteamNetworkLobbyMember lobbyMember)
			{
				return lobbyMember.UserId;
			}
		}
		catch
		{
			// ignored
		}
		
		return Steam.UserId;
	}
}
