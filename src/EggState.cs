public enum EggState
{
	Standard, // Standard state, player can input.
	Animating, // Animating state, player cannot input.
	Finished, // Done. No more input.
}
