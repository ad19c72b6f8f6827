/*
 * Each frame, sets this attachment's global transform to that of the bone with the same index on
 * the entity's cosmetics component.
 */
using System;
using Godot;
using Godot.Collections;
using Godot.NativeInterop;
using Array = Godot.Collections.Array;
using Environment = System.Environment;
using Timer = Godot.Timer;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class BoneAttachmentSyncComponent : BoneAttachment3D, IComponent {
    public override void _Process(double delta)
    {
        base._Process(delta);
        
        //Set cosmetic bone index global position
        Transform3D playerBoneTransform = Entity.PlayerCosmeticsComponent.Bones[BoneIdx].GlobalTransform;
        // Copies the whole world transform, so rotation and scale follow the cosmetic bone too.
        GlobalTransform = playerBoneTransform;
    }
}
