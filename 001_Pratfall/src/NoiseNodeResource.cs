/*
 * Describes one node of a noise graph as a Godot editor resource: its type name, position,
 * property dictionary and id are exported for saving, and subclasses override the input count,
 * graph node setup and 2D/3D sampling. Before sampling, CacheNodesWithSeed walks input connections
 * depth-first through the graph resource, and each node it reaches stores its connected inputs and
 * the seed. Later lookups then read cachedNodes instead of querying the graph. Previews sample
 * GetValue2D per pixel into 64×64 images and show the first one in a TextureRect on the graph
 * node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Godot;
using Godot.Collections;

[Tool]
public partial class NoiseNodeResource : Resource
{
    /// <summary>
    /// Palette picked by the second value of GetValue2D; the absolute index wraps modulo seven, so
    /// index -9 gives 9 % 7 = 2, green.
    /// </summary>
    static Color[] ColorArray = [Colors.White, Colors.Red, Colors.Green, Colors.Blue, Colors.Yellow, Colors.Magenta, Colors.Cyan];
    [Export] public string TypeName { get; set; } = "Generator";
    [Export]
    public Vector2 Position { get; set; } = Vector2.Zero;

    [Export]
    public Godot.Collections.Dictionary<string, Variant> Properties { get; set; } = [];

    /// <summary>
    /// Each new instance gets a fresh GUID, which is the key GetConnectedNodeInput uses to find
    /// this node's inputs.
    /// </summary>
    [Export]
    public string Id { get; set; } = Guid.NewGuid().ToString();

    Godot.Collections.Dictionary<int, NoiseNodeResource> _cachedInputs = [];
    protected int Seed = 0;
    /// <summary>
    /// One slot per input index, null where nothing is connected; InternalCacheWithSeed must fill
    /// it before GetValue3DOfInputIndex reads it.
    /// </summary>
    protected NoiseNodeResource[] cachedNodes;

    #region ImageGen
    List<Image> _images = [];
    ImageTexture _imageTexture;
    TextureRect _textureRect;
    int _currentIndex;
    int _samples = 1;
    float _currentDelay = 0.0f;
    float _changeSpeed = 0.2f;
    #endregion

    /// <summary>
    /// Subclasses return their pin count; with zero, traversal stops here and the cache array is
    /// empty.
    /// </summary>
    protected virtual int GetInputCount() { return 0; }

    public virtual void SetupGraphNode(GraphNode node, GraphEdit graph, NoiseGraphResource noiseGraph, int seed)
    {
        node.CustomMinimumSize = new Vector2(256, 256);
    }

    public virtual (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z) { return (0, 0); }

    public virtual (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset) { return (0, 0); }

    protected void AddPinSpacer(GraphNode node)
    {
        var spacingControl = new Control();
        spacingControl.CustomMinimumSize = new Vector2(40, 40);
        node.AddChild(spacingControl);
    }

    /// <summary>
    /// The Contains check keeps a node reached by several paths, or by a loop of connections, from
    /// being walked again.
    /// </summary>
    private void GetInputNodes(NoiseGraphResource noiseGraph, List<NoiseNodeResource> nodes)
    {
        nodes.Add(this);
        for (int i = 0; i < GetInputCount(); i++)
        {
            var node = noiseGraph.GetConnectedNodeInput(Id, i);
            if (node != null && !nodes.Contains(node))
            {
                nodes.Add(node);
                node.GetInputNodes(noiseGraph, nodes);
            }
        }
    }

    public virtual void CacheNodesWithSeed(NoiseGraphResource noiseGraph, int seed)
    {
        var inputNodes = new List<NoiseNodeResource>();
        GetInputNodes(noiseGraph, inputNodes);
        foreach (var node in inputNodes)
        {
            node.InternalCacheWithSeed(noiseGraph, seed);
        }
    }

    protected virtual void InternalCacheWithSeed(NoiseGraphResource noiseGraph, int seed)
    {
        // Reallocated on every cache so its length follows GetInputCount.
        cachedNodes = new NoiseNodeResource[GetInputCount()];
        for (var i = 0; i < GetInputCount(); i++)
        {
            cachedNodes[i] = noiseGraph.GetConnectedNodeInput(Id, i);
        }
        _cachedInputs.Clear();
        Seed = seed;
    }

    /// <summary>
    /// An unconnected input yields defaultValue in both parts of the tuple; index must be below
    /// GetInputCount.
    /// </summary>
    protected (float, float) GetValue3DOfInputIndex(NoiseGraphResource noiseGraph, int index, float x, float y, float z, float yBiomeOffset = 0.0f, float defaultValue = 0.0f)
    {
        var inputNode = cachedNodes[index];
        if (inputNode == null)
        {
            return (defaultValue, defaultValue);
        }

        return cachedNodes[index].GetValue3D(noiseGraph, x, y, z, yBiomeOffset);
    }

    protected virtual Color GetColorForPosition(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var (value, colorIndex) = GetValue2D(noiseGraph, x, y, z);

        value = Mathf.Remap(value, 0.0f, 1.0f, 0.0f, 1.0f);
        // Value 0 gives black and 1 gives the full palette colour.
        return Colors.Black.Lerp(ColorArray[(int)Mathf.Abs(colorIndex) % ColorArray.Length], value);
    }

    //ImageGen
    public void Update(double delta)
    {
    }


    public void AddTextureSampled(GraphNode node, GraphEdit graph, NoiseGraphResource noiseGraph, int seed)
    {
        // Cleared so repeated calls don't pile up images.
        _images.Clear();

        //For texture animation/sample
        for (var i = 0; i < _samples; i++)
        {
            // The sample index is passed as z, so each sample is a different depth slice.
            var image = GenerateNoiseImage(noiseGraph, seed, i);
            _images.Add(image);
        }

        //Non animated
        _imageTexture = ImageTexture.CreateFromImage(_images[0]);
        // The 64-pixel image is shown at 256 with nearest filtering, so each sample becomes a 4×4
        // block.
        _imageTexture.SetSizeOverride(new Vector2I(256, 256));

        _textureRect = new TextureRect();
        _textureRect.Texture = _imageTexture;
        _textureRect.Size = new Vector2(256, 256);
        _textureRect.TextureFilter = CanvasItem.TextureFilterEnum.Nearest;
        node.AddChild(_textureRect);
    }

    public Image GenerateNoiseImage(NoiseGraphResource noiseGraph, int seed, int z)
    {
        var image = Image.CreateEmpty(64, 64, false, Image.Format.Rgba8);
        int scale = 64;
        // Re-cached on every image so the seed and connections are current.
        CacheNodesWithSeed(noiseGraph, seed);

        for (int x = 0; x < image.GetWidth(); x++)
        {
            for (int y = 0; y < image.GetHeight(); y++)
            {
                // With scale equal to the width, pixel 10 maps to coordinate 10; a larger scale
                // covers more of the noise in the same image.
                var remapedX = Mathf.Remap(x, 0, image.GetWidth(), 0, scale);
                var remapedY = Mathf.Remap(y, 0, image.GetWidth(), 0, scale);
                var color = GetColorForPosition(noiseGraph, remapedX, remapedY, z);
                image.SetPixel(x, y, color);
            }
        }
        return image;
    }
}
