/// <summary>
/// Four main menu screens: MainMenu, Intro, Options and Credits.
/// </summary>
public enum MainMenuEnum
{
	MainMenu,
	Intro,
	Options,
	Credits,
}
