namespace Fentato.Engine.Collections
{
    /// <summary>
    /// A node in a data structure.
    /// </summary>
    public class Node<T>
    {
    }
}
