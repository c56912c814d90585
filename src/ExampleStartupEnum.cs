/// <summary>
/// Three ordered initialization steps, first, second and final, as plain values.
/// </summary>
public enum ExampleStartupEnum
{
	FirstInitializationStep,
	SecondInitializationStep,
	FinalInitializationStep,
};
