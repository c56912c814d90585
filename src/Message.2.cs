// Message base class.
public abstract class Message
{
}
