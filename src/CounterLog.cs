/// <summary>
/// Returns a static counter shared by all callers, incremented before it is returned: 1, 2, 3.
/// </summary>
public class CounterLog
{
    static int counter = 0;
    public static int getCounter()
    {
        return ++counter;
    }
}
