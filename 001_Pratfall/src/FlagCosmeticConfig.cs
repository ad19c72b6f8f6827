/*
 * Builds a player's flag cosmetic by placing a flag image onto a square canvas, together with a
 * matching mask. GetTextures chooses the image. It starts from SampleFlag and swaps in the flag
 * file for the player's region when one exists. It then passes a texture and a mask, built with
 * the same offset, to the callback along with the inherited Emission and Normal textures. If there
 * is no usable image or the entity is not a Player, the callback is never called.
 */
using System;
using Godot;

[Tool, GlobalClass]
public partial class FlagCosmeticConfig : CosmeticConfig, IPersistentId
{
    [Export] public int TargetSize = 1024;
    [Export] public int OffsetX = 180;
    [Export] public int OffsetY = 180;
    [Export] public Texture2D SampleFlag;

    public static Texture2D GetFlagWithRegion(string region)
    {
        if (string.IsNullOrEmpty(region))
        {
            return null;
        }
        
        // Removing every slash and dot keeps the lookup to a single file name inside the flag
        // folder. For example, "../x" becomes "x".
        region = region.Replace("/", "");
        region = region.Replace(".", "");

        string pngPath = "res://assets/textures/kenney_flag-pack/Large (2×)/" + region + ".png";
        if (!ResourceLoader.Exists(pngPath))
        {
            return null;
        }

        return GD.Load<Texture2D>(pngPath);
    }
    
    public override void GetTextures(IEntity entity, Action<Texture2D, Texture2D, Texture2D, Texture2D> callback)
    {
        if (!SampleFlag.IsValid())
        {
            return;
        }
        if (entity is Player player)
        {
            var image = SampleFlag.GetImage();
            
            if (player.IsValid())
            {
                var flagGeo = GetFlagWithRegion(player.GetFlagRegion());
                if (flagGeo.IsValid())
                {
                    image = flagGeo.GetImage();
                }
            }
                
            if (!image.IsValid())
            {
                return;
            }
            
            // The Y position is counted up from the bottom using the image width. For a
            // 400-pixel-wide image with OffsetY 180, the result is 1024 - 400 - 180 = 444.
            var offset = new Vector2I(OffsetX, 1024 - image.GetWidth() - OffsetY);

            var texture = CreateTextureWithOffset(image, TargetSize, offset);
            var mask = CreateMaskWithOffset(image, TargetSize, offset);
            callback(texture, mask, Emission, Normal);
        }   
    }

    static ImageTexture CreateTexture(Image source)
    {
        return ImageTexture.CreateFromImage(source);
    } 
    
    static ImageTexture CreateTextureWithOffset(Image smallImage, int targetSize = 1024, Vector2I offset = new())
    {
        // The passed image itself is converted to RGBA8, so the caller's image is changed.
        smallImage.Convert(Image.Format.Rgba8);
        var smallWidth = smallImage.GetWidth();
        var smallHeight = smallImage.GetHeight();

        var image = Image.CreateEmpty(targetSize, targetSize, false, Image.Format.Rgba8);
        image.Fill(Colors.Transparent);

        // A zero offset stands for "unset", so an explicit (0, 0) cannot be requested; it always
        // moves to the bottom-left corner.
        if (offset == new Vector2I())
        {
            offset = new Vector2I(0, targetSize - smallHeight); // default to bottom left corner
        }
        
        image.BlitRect(smallImage, new Rect2I(0, 0, smallWidth, smallHeight), offset);

        return ImageTexture.CreateFromImage(image);
    }
    
    static ImageTexture CreateMaskWithOffset(Image smallImage, int targetSize = 1024, Vector2I offset = new())
    {
        smallImage.Convert(Image.Format.Rgba8);
        var smallWidth = smallImage.GetWidth();
        var smallHeight = smallImage.GetHeight();
        // This is a single-channel canvas that starts black, so everything outside the flag is
        // masked out.
        var largeImageSource = Image.CreateEmpty(targetSize, targetSize, false, Image.Format.L8);
        largeImageSource.Fill(Colors.Black);

        if (offset == new Vector2I())
        {
            offset = new Vector2I(0, targetSize - smallHeight); // default to bottom left corner
        }

        for (int y = 0; y < smallHeight; y++)
        {
            for (int x = 0; x < smallWidth; x++)
            {
                // The outer one-pixel border of the flag stays black in the mask, so a 100×60 flag
                // writes only its inner 98×58 pixels.
                if(x == 0 || y == 0 || x == (smallWidth-1) || y == (smallHeight-1)) continue; // get rid of weird pixels on the edge

                float alpha = smallImage.GetPixel(x, y).A;
                largeImageSource.SetPixel(x+offset.X, y+offset.Y, new Color(alpha, 0, 0, 1));
            }
        }

        return ImageTexture.CreateFromImage(largeImageSource);
    }
}
