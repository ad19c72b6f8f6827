/*
 * Holds shared constants: a StringName metadata key and two string identifiers.
 */
using Godot;

public static class SharedConstants {
	public static readonly StringName PoolMetaName = new("DorreRix_NodePool");
	public const string CompanyName = "DorreRix";
	public const string SharedCodeFolderName = "landavel_shared_code";
}
