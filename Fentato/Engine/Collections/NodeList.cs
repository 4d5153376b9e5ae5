using System.Collections.ObjectModel;

namespace Fentato.Engine.Collections
{
    /// <summary>
    /// The NodeList class is a simple class that inherits from a collection of 
    /// nodes and contains an index, useful for variably-linked data sets.
    /// </summary>
    public class NodeList<T> : Collection<Node<T>>
    {
        /// <summary>
        /// Starts as an empty collection.
        /// </summary>
        public NodeList()
            : base()
        {
        }
    }
}
