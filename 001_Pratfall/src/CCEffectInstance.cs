/*
 * Bundles one requested effect with its raw request payload and the requester's name so it can be
 * queued; the retry counter starts at zero.
 */
using Godot;
using System.Collections.Generic;
using Godot.Collections;

public class CCEffectInstance
{
    public string Username;
    public CCEffect Effect;
    public Dictionary Payload;
    public int RetryCount;
    public double Time;

    public CCEffectInstance(CCEffect effect, Dictionary payload, string username)
    {
        Username = username;
        Effect = effect;
        Payload = payload;
        RetryCount = 0;
    }
}
