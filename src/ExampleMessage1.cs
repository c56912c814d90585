/*
 * Sample message type carrying a string, an int and a float payload.
 */
using UnityEngine;

public class ExampleMessage1 : Message
{
    public string stringInformation;
    public int intInformation;
    public float floatInformation;
}
