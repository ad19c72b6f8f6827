/*
 * Queued job that deletes a named save through the platform, passes the result on, then completes.
 */
using Godot;
using System;

public class SaveDataDeleteQueueItem : SaveDataQueueItemBase
{
	public StringName SavegameName;
	public Action<SaveDataDeleteResult> OnComplete;

	protected override void Process()
	{
		Game.Platform.DeleteData(SavegameName, (result) =>
		{
			OnComplete?.Invoke(result);
			Complete();
		});
	}
}
