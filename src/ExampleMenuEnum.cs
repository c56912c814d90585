/// <summary>
/// Three example menu screens: MainMenu, Options and Credits, in that order.
/// </summary>
public enum ExampleMenuEnum
{
	MainMenu,
	Options,
	Credits,
}
