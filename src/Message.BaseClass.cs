// Message base class.
public abstract partial class Message
{
}
