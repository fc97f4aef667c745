/// <summary>
/// A feature engine that FEngine hands out through getEngine; the tag names it.
/// </summary>
public interface Engine
{
    string getTag();
}
