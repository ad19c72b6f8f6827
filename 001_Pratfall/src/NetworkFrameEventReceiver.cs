/*
 * Callback signature that takes a ushort event id and its NetworkFrameEvent data.
 */
using System.Runtime.CompilerServices;

public delegate void NetworkEventReceived(ushort eventId, NetworkFrameEvent eventData);
