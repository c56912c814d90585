/// <summary>
/// A basic button action that returns void, used as an event handler for OnClick events
/// on buttons like ActionButtonCollider.
/// </summary>
public delegate void ButtonAction();
