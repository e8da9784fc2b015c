/// <summary>
/// Declares an empty class that defines no fields, methods or behavior.
/// </summary>
public class AudioBehavior
{
}
