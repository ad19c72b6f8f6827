/*
 * Replays the recorded descent of every player as an animated side-view graph on a scrolling
 * canvas. Load resets state and collects each player's journey as segments of points (world
 * position in X, Y, Z, time in W, plus a bounce flag), then defers building biome markers, player
 * faces and background strips. _Process advances a playback clock over DurationToDraw seconds,
 * slowed near bounce points, maps it onto journey time, spawns death markers for bounce points
 * crossed and queues a redraw. _Draw reveals each segment up to that time, moves faces to the line
 * tips, bounces nearby biome markers and updates the scroll target, depth meter, depth bar and
 * depth text. Both canvas converters depend on _endBiomeDepthInPixels, which SetupBiomeMarkers
 * sets before faces are placed.
 */
using Godot;
using System;
using System.Collections.Generic;

[GlobalClass]
public partial class PlayerJourneyGraph : Control
{
	/// <summary>
	/// When true, Load generates random walks instead of recorded journeys; _EnterTree forces it
	/// back to false, so it only takes effect if set after the node enters the tree.
	/// </summary>
	[Export] public bool LoadSampleData = false;
	/// <summary>
	/// World units to pixels, used by both converters; with 2, a depth of 100 lands 200 px below
	/// the grass strip.
	/// </summary>
	[Export] public float DepthToPixel = 2f;
	/// <summary>
	/// Unscaled playback length in seconds over which the whole of _maxTime is revealed.
	/// </summary>
	[Export] public float DurationToDraw = 5f;
	[Export] public bool PlayAudio = true;

	[Export] public Control BiomeBackgroundParent;
	[Export] public ScrollContainer ScrollContainer;
	[Export] public Control ScrollTargetWindow;
	[Export] public Control ScrollContent;
	[Export] public Label DepthText;
	[Export] public Control DepthMeterControl;
	[Export] public PackedScene PlayerFaceScene;
	[Export] public PackedScene DeathMarkerScene;
	[Export] public PackedScene BiomeMarkerScene;
	[Export] public TextureRect GrassTexture;
	/// <summary>
	/// Slowdown window before and after a bounce point, in playback seconds; GetTimeScaleForTime
	/// converts them to journey time by multiplying by _maxTime / DurationToDraw.
	/// </summary>
	[Export] public float DeathSlowDownTimespanBefore = 0.01f;
	[Export] public float DeathSlowDownTimespanAfter = 0.1f;
	[Export] public AudioClip DeathSound;
	[Export] public AudioClip FlagpoleSound;
	/// <summary>
	/// Sampled with 0..1 across the slowdown window; the result multiplies the frame delta.
	/// </summary>
	[Export] public Curve SlowdownCurve;
	/// <summary>
	/// Pixel radius, compared against squared distances in _Draw.
	/// </summary>
	[Export] public float DistanceToBiomeMarker = 20f;
	[Export] public BiomeMarkerControl StartBiomeMarker;
	[Export] public Control DepthBarControl;
	[Export] public BiomeConfig EndBiomeConfig;
	/// <summary>
	/// Stretch factor for everything below the top of the end biome, applied both to its background
	/// strip and in the converters.
	/// </summary>
	[Export] public float EndBiomeDepthScale = 5f;

	/// <summary>
	/// Receives the deepest revealed depth so far, positive downward, once per player on every
	/// draw.
	/// </summary>
	public System.Action<float> OnDepthChanged;

	private System.Action _onComplete;
	private bool _isActive = false;

	private float _currentTime = 0f;
	private float _targetTime = 0f;
	private float _maxTime = 0f;
	/// <summary>
	/// Per player, a list of segments; each segment becomes its own polyline, so consecutive
	/// segments are not joined.
	/// </summary>
	private readonly Dictionary<Player, List<List<(Vector4 position, bool bounce)>>> _playerPositions = new Dictionary<Player, List<List<(Vector4 position, bool bounce)>>>();
	private readonly Dictionary<Player, Control> _playerFaces = new Dictionary<Player, Control>();
	/// <summary>
	/// Keyed by MinWorldDepth, so two biomes with the same minimum depth would make Add throw.
	/// </summary>
	private readonly Dictionary<float, (TextureRect, BiomeConfig)> _biomeBackgrounds = new Dictionary<float, (TextureRect, BiomeConfig)>();
	/// <summary>
	/// One marker per depth mapping; a second flag pole with the same mapping would make Add throw.
	/// </summary>
	private readonly Dictionary<BiomeDepthMapping, BiomeMarkerControl> _biomeMarkers = new Dictionary<BiomeDepthMapping, BiomeMarkerControl>();
	private readonly List<Control> _deathMarkers = new List<Control>();
	/// <summary>
	/// -1 means no stretching; SetupBiomeMarkers sets it once the end biome is found.
	/// </summary>
	private int _endBiomeDepthInPixels = -1;

	private readonly List<Vector2> _line = new List<Vector2>(64);
	/// <summary>
	/// Grows to the largest line seen and is reused, so drawing does not allocate a new array per
	/// segment.
	/// </summary>
	private Vector2[] _lineBuffer = new Vector2[1024];

	public override void _EnterTree()
	{
		base._EnterTree();

		LoadSampleData = false;
	}

	/// <summary>
	/// Frees every spawned control with QueueFree and clears all collections so Load can run again;
	/// _isActive is left for Load to set.
	/// </summary>
	void Reset()
	{
		_onComplete = null;
		_playerPositions.Clear();
		_currentTime = 0f;
		_targetTime = 0;
		_maxTime = 0f;
		_endBiomeDepthInPixels = -1;

		ClearPlayerFaces();
		foreach(var marker in _deathMarkers)
		{
			marker.QueueFree();
		}
		_deathMarkers.Clear();
		ClearBiomeBackgrounds();
		ClearBiomeMarkers();
	}

	private void ClearBiomeBackgrounds()
	{
		foreach(var mapping in _biomeBackgrounds)
		{
			mapping.Value.Item1.QueueFree();
		}
		_biomeBackgrounds.Clear();
	}

	private void ClearBiomeMarkers()
	{
		foreach (var mapping in _biomeMarkers)
		{
			mapping.Value.QueueFree();
		}
		_biomeMarkers.Clear();
	}

	private void ClearPlayerFaces()
	{
		foreach (var kvp in _playerFaces)
		{
			kvp.Value.QueueFree();
		}
		_playerFaces.Clear();
	}

	/// <summary>
	/// Starts a playback run; onComplete runs once when playback reaches DurationToDraw.
	/// </summary>
	public void Load(System.Action onComplete = null)
	{
		Reset();
		_isActive = true;
		_currentTime = 0;
		_onComplete = onComplete;

		// Set Data
		if (!LoadSampleData)
		{
			// Actual Journey:
			foreach (var player in PlayerManager.Instance.GetAllPlayer())
			{
				var positions = player.PlayerJourneyRecordComponent.PositionsGraphs;
				_playerPositions.Add(player, positions);
				// All players share one timeline whose length is the longest journey.
				_maxTime = Mathf.Max(_maxTime, player.PlayerJourneyRecordComponent.GetTotalTime());
			}
		}
		else
		{
			// Fake Journey:
			int segments = 200;
			foreach (var player in PlayerManager.Instance.GetAllPlayer())
			{
				var pos = Vector3.Zero;
				var dir = Vector3.Down;
				var positionList = new List<List<(Vector4 position, bool bounce)>>();
				positionList.Add(new List<(Vector4 position, bool bounce)>());
				float time = 0;
				for (var i = 0; i < segments; i++)
				{
					var tup = (new Vector4(pos.X, pos.Y, pos.Z, time), false);
					positionList[positionList.Count - 1].Add(tup);
					pos += dir * 15f;
					time += 5;
					// RandRange here returns an integer from 0 to 100 inclusive, so 5 of the 101
					// values start a spiral.
					if (GD.RandRange(0, 100) < 5)
					{
						// Create spiral
						for (int j = 0; j < 5; ++j)
						{
							// Five bounce points, then a 30-unit jump and a new segment, so the
							// line visibly breaks after each spiral.
							var bTup = (new Vector4(pos.X, pos.Y, pos.Z, time), true);
							positionList[positionList.Count - 1].Add(bTup);
							pos += dir * 15f;
							time += 5;
						}
						var randomOffset = new Vector3(GD.RandRange(-1, 1), GD.RandRange(-1, 0), GD.RandRange(-1, 1));
						randomOffset = randomOffset.Normalized();
						pos += randomOffset * 30f;
						positionList.Add(new List<(Vector4 position, bool bounce)>());
					}

					// Y is drawn from -1..0, which biases the jitter downward before it is added
					// to the direction and renormalized.
					var n = new Vector3(GD.RandRange(-1, 1), GD.RandRange(-1, 0), GD.RandRange(-1, 1));
					n = n.Normalized();
					dir += n * 4f;
					dir = dir.Normalized();
				}
				_playerPositions.Add(player, positionList);
				_maxTime = Mathf.Max(_maxTime, time);
			}
		}

		// Order matters: SetupBiomeMarkers sets _endBiomeDepthInPixels, which the converter used
		// by SetupPlayerFaces reads.
		DeferredManager.Instance.Schedule(() =>
		{
			SetupBiomeMarkers();
			SetupPlayerFaces();
			SetupBiomeBackgrounds();
		});
	}

	private void SetupBiomeMarkers()
	{
		ClearBiomeMarkers();
		var biomeConfigs = ProceduralCaveComponent.Instance.GetBiomeConfigDepths();
        foreach (var biomeConfig in biomeConfigs)
        {
			// Check if end biome
            if (biomeConfig.Biome == EndBiomeConfig)
            {
				// Pixel Y of the end biome top including the grass offset, compared against
				// already-offset Y in the converters; MinWorldDepth 500, DepthToPixel 2 and grass
				// height 100 give 1100.
				_endBiomeDepthInPixels = (int)(biomeConfig.MinWorldDepth * DepthToPixel + GrassTexture.Size.Y);
			}
        }
		// For each depth mapping, every registered flag pole with that mapping gets a marker at
		// its world position, shown gray until it is bounced.
		var flagPoleComponents = NodeInstanceRegistry.Instance.GetInstances(typeof(BiomeFlagPoleComponent));
		foreach (var config in ProceduralCaveComponent.Instance.GetBiomeConfigDepths())
		{
			foreach (var flagPoleObj in flagPoleComponents)
			{
				var flagPole = flagPoleObj as BiomeFlagPoleComponent;
				if (flagPole.BiomeDepthMapping == config)
				{
					var flagPoleGlobalPos = flagPole.GlobalPosition;
					var biomeMarkerControl = BiomeMarkerScene.Instantiate<BiomeMarkerControl>();
					biomeMarkerControl.Position = ConvertPlayerPositionToCanvasPosition(flagPoleGlobalPos) - biomeMarkerControl.PivotOffset;
					ScrollContent.AddChild(biomeMarkerControl);
					biomeMarkerControl.IconGray.Visible = true;
					biomeMarkerControl.IconColor.Visible = false;
					biomeMarkerControl.IconColor.Texture = flagPole.FlagPoleIcon;
					biomeMarkerControl.IconGray.Texture = biomeMarkerControl.IconColor.Texture;
					biomeMarkerControl.HasBounced = false;
					biomeMarkerControl.WorldPosition = flagPoleGlobalPos;
                    // Yarn ball markers are later triggered by vertical distance alone.
                    biomeMarkerControl.IsYarnBall = config.Biome == EndBiomeConfig;
					_biomeMarkers.Add(config, biomeMarkerControl);
				}
			}
		}
        // The start marker is lit at once, since every journey begins there.
        BounceBiomeMarker(StartBiomeMarker);
	}

	private void SetupPlayerFaces()
	{
		ClearPlayerFaces();
		foreach (var player in PlayerManager.Instance.GetAllPlayer())
		{
            var playerFaceControl = PlayerFaceScene.Instantiate<PlayerFaceControl>();
			// Faces start at the world origin and follow the line tips from _Draw.
			playerFaceControl.Position = ConvertPlayerPositionToCanvasPosition(new Vector3(0, 0, 0)) - playerFaceControl.PivotOffset;
			playerFaceControl.Icon.Modulate = player.GetColor();
			Helper.GetChildOfTypeRecursive<Label>(playerFaceControl, null).Text = player.GetPlayerName();
			_playerFaces.Add(player, playerFaceControl);
			ScrollContent.AddChild(playerFaceControl);
		}
	}

	private void SetupBiomeBackgrounds()
	{
		ClearBiomeBackgrounds();
		// One TextureRect per biome is stacked in BiomeBackgroundParent; its height is the biome's
		// depth range in pixels.
		var biomeLength = CustomGameManager.GetGameSettings<CustomGameSettingsBiomeLength>(CustomGameSettings.BiomeLength, CustomGameSettingsBiomeLength.Default);
		var yOffset = 0f;
		var biomeConfigs = ProceduralCaveComponent.Instance.GetBiomeConfigDepths();
        foreach (var mapping in biomeConfigs)
        {
            var textureRect = new TextureRect();
			textureRect.StretchMode = TextureRect.StretchModeEnum.KeepAspectCovered;
			textureRect.ExpandMode = TextureRect.ExpandModeEnum.IgnoreSize;
			var height = (mapping.MaxWorldDepth - mapping.MinWorldDepth) * DepthToPixel;
            if (biomeLength == CustomGameSettingsBiomeLength.Infinite)
            {
				// Infinite biomes get a single strip of at least 600 world units, or the deepest
				// player's MaxDepth in pixels plus 1000; DepthToPixel 2 and MaxDepth 800 give
				// max(1200, 2600) = 2600.
				height = 600 * DepthToPixel;
				foreach (var player in PlayerManager.Instance.GetAllPlayer())
				{
                    if (player.IsValid() && player.DepthScoreComponent.IsValid())
                    {
						height = Mathf.Max(height, player.DepthScoreComponent.MaxDepth * DepthToPixel + 1000);
					}
				}
			}
            // End biome needs to be stretched out
            if (mapping.Biome == EndBiomeConfig)
            {
				// Matches the stretch ConvertPlayerPositionToCanvasPosition applies below
				// _endBiomeDepthInPixels.
				height *= EndBiomeDepthScale;
            }
			textureRect.CustomMinimumSize = new Vector2(0, height);
			textureRect.Texture = mapping.Biome.BackgroundTexture;
			textureRect.SelfModulate = mapping.Biome.BackgroundTextureColor;

			BiomeBackgroundParent.AddChild(textureRect);
			_biomeBackgrounds.Add(mapping.MinWorldDepth, (textureRect, mapping.Biome));
			yOffset += height;

            // Break out if we have infinite biomes and don't need to create all of them
            if(biomeLength == CustomGameSettingsBiomeLength.Infinite)
            {
                break;
            }
        }

		// Fill rest of scroll window
		yOffset = Mathf.Max(yOffset, ScrollContainer.Size.Y);
		ScrollContent.CustomMinimumSize = new Vector2(0, yOffset);
	}

	/// <summary>
	/// Maps playback time to journey time t and looks for a bounce point inside (t - timeAfter, t +
	/// timeBefore]; the first match across all players sets the speed, otherwise playback runs at
	/// 1.
	/// </summary>
	private float GetTimeScaleForTime(float time)
	{
		var timeBefore = _maxTime / DurationToDraw * DeathSlowDownTimespanBefore;
		var timeAfter = _maxTime / DurationToDraw * DeathSlowDownTimespanAfter;
		var t = Mathf.Clamp(time / DurationToDraw, 0, 1) * _maxTime;
		foreach (var pair in _playerPositions)
		{
			// Checke death markers
			foreach (var list in pair.Value)
			{
				foreach (var targetPos in list)
				{
					// Only the first bounce point of each segment is examined; the loop breaks
					// whether or not it lies in the window.
					if (targetPos.bounce)
					{
						if (targetPos.position.W > t - timeAfter && targetPos.position.W <= t + timeBefore)
						{
							// With timeBefore 2, timeAfter 20 and a bounce at 100, t = 99 gives
							// (101 - 100) / 22 ≈ 0.045, rising toward 1 as t passes the point.
							var fraction = (t + timeBefore - targetPos.position.W) / (timeBefore + timeAfter); // 0 ... 1 for entire function
							return SlowdownCurve.Sample(Mathf.Clamp(fraction, 0f, 1f));
						}
						else
						{
							break;
						}
					}
				}
			}
		}
		return 1;
	}

	public override void _Process(double delta)
	{
		base._Process(delta);

		if (!_isActive)
		{
			return;
		}

		if (_currentTime < DurationToDraw)
		{
			// The scale is sampled at the time before the step, so a slowdown applies from the
			// next frame.
			_currentTime += (float)delta * GetTimeScaleForTime(_currentTime);
			// E.g. _currentTime 2.5, DurationToDraw 5 and _maxTime 1000 give journey time 500.
			var newTargetTime = Mathf.Clamp(_currentTime / DurationToDraw, 0, 1) * _maxTime;
			// Only a changed target triggers marker checks and a redraw.
			if (!_targetTime.ApproximatelyEqual(newTargetTime))
			{
				var oldTargetTime = _targetTime;
				_targetTime = newTargetTime;

				// Check for deaths
				CheckForDeathMarkers(oldTargetTime, _targetTime);

				// Redraw
				QueueRedraw();
			}
		}
		else
		{
			_isActive = false;
			// _targetTime is kept, so the finished graph stays fully drawn after playback ends.
			_currentTime = 0f;
			_onComplete?.Invoke();
		}
	}

	/// <summary>
	/// Spawns a marker for the first bounce point of each segment whose time falls in
	/// (oldTargetTime, targetTime]; the open lower bound keeps a point from firing on two frames.
	/// </summary>
	private void CheckForDeathMarkers(float oldTargetTime, float targetTime)
	{
		foreach (var pair in _playerPositions)
		{
			foreach (var list in pair.Value)
			{
				for (int i = 0; i < list.Count; ++i)
				{
					if (list[i].bounce)
					{
						var targetPos = list[i];
						if (targetPos.position.W > oldTargetTime && targetPos.position.W <= targetTime)
						{
							// Add death marker
							var deathMarkerControl = DeathMarkerScene.Instantiate<PlayerFaceControl>();
							deathMarkerControl.Icon.Modulate = pair.Key.GetColor();
							deathMarkerControl.Position = ConvertPlayerPositionToCanvasPosition(new Vector3(targetPos.position.X, targetPos.position.Y, targetPos.position.Z)) - deathMarkerControl.PivotOffset;
							ScrollContent.AddChild(deathMarkerControl);
							_deathMarkers.Add(deathMarkerControl);

							// Bounce death marker
							BounceControl(deathMarkerControl, 0.1f, 0.4f, Colors.Red);

							if (PlayAudio)
							{
								DeathSound.Play();
							}

							// There can only be one new point per update
							break;
						}
						else
						{
							// In close all other points are not bounce locations anyway
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds a two-step queue: scale to 1.5 while tinting from white to the colour over
	/// bounceTimeIn, then back to scale 1 and white over bounceTimeOut.
	/// </summary>
	private void BounceControl(Control control, float bounceTimeIn, float bounceTimeOut, Color color)
	{
		var queue = new TaskQueue(TaskQueueUpdateMode.Job);
		queue.Add(CommonTasks.Combine(CommonTasks.Scale(control, new Vector2(1f, 1f), new Vector2(1.5f, 1.5f), bounceTimeIn), CommonTasks.FadeColor(control, Colors.White, color, bounceTimeIn)));
		queue.Add(CommonTasks.Combine(CommonTasks.Scale(control, new Vector2(1.5f, 1.5f), new Vector2(1f, 1f), bounceTimeOut), CommonTasks.FadeColor(control, color, Colors.White, bounceTimeOut)));	
	}

	private void BounceBiomeMarker(BiomeMarkerControl biomeMarkerControl)
	{
		// HasBounced stops the proximity check in _Draw from triggering this marker again.
		biomeMarkerControl.HasBounced = true;
		biomeMarkerControl.IconColor.Visible = true;
		biomeMarkerControl.IconGray.Visible = false;

		BounceControl(biomeMarkerControl, 0.1f, 0.4f, Colors.White);

		if (PlayAudio)
		{
			FlagpoleSound.Play();
		}
	}

	public override void _Draw()
	{
		base._Draw();

		var maxDepth = 0.0f;
		foreach (var pair in _playerPositions)
		{
			// Draw player journey
			var cutOffPos = Vector2.Zero;
			var cutOffPosDepth = 0f;
			bool hasDrawnAnything = false;
			foreach (var list in pair.Value)
			{
				if (list.Count == 0)
				{
					continue;
				}

				_line.Clear();
				// The first point is always added, but a segment whose second point is not yet
				// reached is left with one point and not drawn.
				var startPos = ConvertPlayerPositionToCanvasPosition(new Vector3(list[0].position.X, list[0].position.Y, list[0].position.Z));
				_line.Add(startPos);
				bool hasAddedStart = false;
				for (int i = 1; i < list.Count; ++i)
				{
					var position = list[i].position;
					if (position.W > _targetTime)
					{
						// Draw partially lines not yet revealed
						if (!hasAddedStart)
						{
							break;
						}
						var oldPos = list[i - 1].position;
						var diff = position.W - oldPos.W;
						// Linear interpolation by time; old W 100, next W 110 and target 104 cut
						// the segment at 0.4 of its length.
						var t = _targetTime - oldPos.W;
						var cutOffVector = new Vector4(
							Mathf.Lerp(oldPos.X, position.X, t / diff),
							Mathf.Lerp(oldPos.Y, position.Y, t / diff),
							Mathf.Lerp(oldPos.Z, position.Z, t / diff),
							_targetTime);
						cutOffPos = ConvertPlayerPositionToCanvasPosition(new Vector3(cutOffVector.X, cutOffVector.Y, cutOffVector.Z));
						// World Y points up, so depth is its negation.
						cutOffPosDepth = -cutOffVector.Y;
						break;
					}

					var endPos = ConvertPlayerPositionToCanvasPosition(new Vector3(position.X, position.Y, position.Z));
					// Only check the line case here. Older line is only checked relevant for player face positions as they would overlap without this.
					// We cannot do this when adding new points as they would then not be in the scale of the graph (due to the interpolation)
					bool isTooCloseToOldPoint = false;
					// Points closer than 0.5 px (0.25 squared) are skipped, but cutOffPos still
					// moves to the new point.
					if (_line.Count > 0 && _line[_line.Count - 1].DistanceSquaredTo(endPos) < 0.25f)
                    {
						isTooCloseToOldPoint = true;
                    }
					if (!isTooCloseToOldPoint)
					{
						_line.Add(endPos);
					}
					cutOffPos = endPos;
					cutOffPosDepth = -position.Y;
					hasAddedStart = true;
					hasDrawnAnything = true;
				}

				// Draw line after blurring points
				if(_line.Count > 1)
                {
					var span = GetLineBuffer(_line).AsSpan(0, _line.Count);
					// An 8 px black line is drawn first so the 4 px player-coloured line shows an
					// outline.
					DrawPolyline(span, new Color(0.0f, 0f, 0f, 1f), 8, true);
					DrawPolyline(span, pair.Key.GetColor(), 4, true);
                }
			}
			// Running maximum over players processed so far, so earlier invocations may report
			// less than the final depth.
			maxDepth = Mathf.Max(maxDepth, cutOffPosDepth);
			OnDepthChanged?.Invoke(maxDepth);
			if (hasDrawnAnything)
			{
				// Update player faces
				if (_playerFaces.ContainsKey(pair.Key))
				{
					// Faces only move once their player has revealed at least one point.
					_playerFaces[pair.Key].Position = cutOffPos - _playerFaces[pair.Key].PivotOffset;
				}
			}

            // Bounce if player is nearby
            foreach (var faceKvp in _playerFaces)
            {
                foreach (var markerPair in _biomeMarkers)
                {
                    if (!markerPair.Value.HasBounced)
                    {
                        float distance = 0f;
                        if (markerPair.Value.IsYarnBall)
                        {
                            // Squared vertical distance only, so any face reaching the yarn ball's
                            // depth triggers it, whatever its horizontal position.
                            distance = (markerPair.Value.Position.Y - faceKvp.Value.Position.Y) * (markerPair.Value.Position.Y - faceKvp.Value.Position.Y);
                        }
                        else
                        {
							distance = markerPair.Value.Position.DistanceSquaredTo(faceKvp.Value.Position);
						}
						if (distance < DistanceToBiomeMarker * DistanceToBiomeMarker)
                        {
                            BounceBiomeMarker(markerPair.Value);
                        }
                    } 
                }
            }
		}

		// Update scroll target
		ScrollTargetWindow.Position = ConvertPlayerPositionToCanvasPositionWithOffset(ScrollTargetWindow.Position.X, maxDepth, -ScrollTargetWindow.PivotOffset.Y);

		// Update Depth meter
		DepthMeterControl.Position = ConvertPlayerPositionToCanvasPositionWithOffset(DepthMeterControl.Position.X, maxDepth, -DepthMeterControl.PivotOffset.Y);

		// Update Depth Bar Height
		DepthBarControl.Size = new Vector2(DepthBarControl.Size.X, ConvertPlayerPositionToCanvasPositionWithOffset(0f, maxDepth, 0f).Y);

		// Update Depth text
		var depthValue = Helper.ConvertMetersToUserUnits(maxDepth);
        if (SettingsManager.Current.General.UseMetricUnits)
        {
			DepthText.Text = $"{depthValue}m";
		}
		else
        {
			DepthText.Text = $"{depthValue}ft";
		}

		// Update scroll cam
		ScrollContainer.EnsureControlVisible(ScrollTargetWindow);
	}

	/// <summary>
	/// Same mapping as ConvertPlayerPositionToCanvasPosition but takes a positive depth and an
	/// explicit X; depth 600, DepthToPixel 2 and grass 100 give 1300, and with the end biome at
	/// 1100 and scale 5 that becomes 200 × 5 + 1100 = 2100.
	/// </summary>
	private Vector2 ConvertPlayerPositionToCanvasPositionWithOffset(float x, float depth, float yOffset)
	{
		Vector2 pos = new Vector2(x, depth * DepthToPixel);
		pos.Y += GrassTexture.Size.Y;

		// Stretch lower part
		if (_endBiomeDepthInPixels != -1 && pos.Y > _endBiomeDepthInPixels)
		{
			pos.Y = (pos.Y - _endBiomeDepthInPixels) * EndBiomeDepthScale + _endBiomeDepthInPixels;
		}

		pos.Y += yOffset;
		return pos;
	}

	private Vector2 ConvertPlayerPositionToCanvasPosition(Vector3 pos)
	{
		// Side view: world Z becomes canvas X, world X is dropped, and Y is negated so deeper
		// points move down.
		Vector2 posFinal = new Vector2(pos.Z, -pos.Y) * DepthToPixel;
		// Centers world Z = 0 horizontally in this control.
		posFinal.X += Size.X / 2;
		posFinal.Y += GrassTexture.Size.Y;

		// Stretch lower part
		if (_endBiomeDepthInPixels != -1 && posFinal.Y > _endBiomeDepthInPixels)
		{
			posFinal.Y = (posFinal.Y - _endBiomeDepthInPixels) * EndBiomeDepthScale + _endBiomeDepthInPixels;
		}

		return posFinal;
	}

    /// <summary>
    /// Copies the list into the reusable buffer, enlarging it only when the list is longer; callers
    /// must slice to line.Count because stale points remain past it.
    /// </summary>
    private Vector2[] GetLineBuffer(List<Vector2> line)
	{
		if (_lineBuffer.Length < line.Count)
        {
			_lineBuffer = new Vector2[line.Count];
        }
        line.CopyTo(_lineBuffer, 0);
		return _lineBuffer;
	}
}
