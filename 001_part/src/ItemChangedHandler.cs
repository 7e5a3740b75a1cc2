/// <summary>
/// Callback type that takes a sender object and ItemEventArgs and returns nothing.
/// </summary>
public delegate void ItemChangedHandler(object sender, ItemEventArgs e);
