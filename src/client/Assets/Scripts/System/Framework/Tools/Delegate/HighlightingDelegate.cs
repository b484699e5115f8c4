/// <summary>
/// A callback type that takes two flags, state and zWrite, and returns nothing.
/// </summary>
public delegate void HighlightingEventHandler(bool state, bool zWrite);
