namespace Fentato.Engine.Collections
{
    /// <summary>
    /// A node in a data structure.
    /// </summary>
    public class Node<T>
    {
        private T value;

        public Node()
        {
        }

        public Node(T value)
        {
            this.value = value;
        }

        public T Value
        {
            get { return value; }
        }
    }
}
