/// <summary>
/// The arguments of one event on the game's event bus.
/// </summary>
public class EventInfo
{
    private readonly object[] args;

    public EventInfo(object[] args)
    {
        this.args = args ?? new object[0];
    }

    public int Count { get { return args.Length; } }

    public object Get(int index)
    {
        return args[index];
    }

    public T Get<T>(int index)
    {
        return (T)args[index];
    }
}
