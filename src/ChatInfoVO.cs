/// <summary>
/// Chat server info; ApplicationVO only holds a reference to it.
/// </summary>
public class ChatInfoVO
{
}
