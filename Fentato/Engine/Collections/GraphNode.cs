namespace Fentato.Engine.Collections
{
    /// <summary>
    /// Represents a node in a graph.
    /// </summary>
    public class GraphNode<T> : Node<T>
    {
        #region Constructors

        /// <summary>
        /// Both constructors pass straight through to Node.
        /// </summary>
        public GraphNode()
            : base()
        {
        }

        public GraphNode(T value)
            : base(value)
        {
        }
        #endregion
    }
}
