using System.Threading.Tasks;
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class ScreenshotComponent : Node3D, IComponent
{
    [Export] public string FileName = "screenshot.png";
    [Export] public Camera3D Camera;
    [Export] public SubViewport PhotoViewport;
    [Export] public bool AddToSteam = true;
    
    public async Task TakePhotoAsync()
    {
        var viewport = this.GetTargetViewport();
        if(!viewport.IsValid()) return;
        
        // Enable viewport update
        if (viewport is SubViewport subviewport)
        {
            // Once makes the SubViewport render exactly one frame, so the awaited draw holds fresh
            // content even if its normal update mode would skip it.
            subviewport.SetUpdateMode(SubViewport.UpdateMode.Once);
        }
        
        // Wait for the frame to be rendered
        await this.ToSignal(RenderingServer.Singleton, RenderingServer.SignalName.FramePostDraw);
                
        // Get the final image from the viewport
        var screenshot = viewport.GetTexture();
        if (screenshot == null)
        {
            Log.Error("Failed to capture screenshot: Viewport texture is null");
            return;
        }
        
        var image = screenshot.GetImage();
        if (image == null)
        {
            Log.Error("Failed to capture screenshot: Failed to get image from viewport texture");
            return;
        }
        
        var savePath = "user://" + this.FileName;
        var result = image.SavePng(savePath);
        if (result != Error.Ok)
        {
            Log.Error($"Failed to capture screenshot: Failed to save photo: {result} ({savePath})");
            return;
        }
        
        if (this.AddToSteam)
        {
            // Width and height are fixed at 1920 by 1080 here, not read from the saved image.
            Steam.UploadScreenshot(savePath, 1920, 1080);
        }
    }
    
    private Viewport GetTargetViewport()
    {
        if (this.PhotoViewport.IsValid())
        {
            return this.PhotoViewport;
        }

        return this.GetViewport();
    }
}
