// Stand-in for Visual Studio: the store of the elements of a UML model.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml
{
    /// <summary>
    /// Gives every element of a model that is of a type.
    /// </summary>
    public interface IModelStore
    {
        IEnumerable<T> AllInstances<T>() where T : class;
    }

    /// <summary>
    /// The host's model store: the elements it is filled with, in the order they were added.
    /// </summary>
    public class ModelStore : IModelStore
    {
        private readonly List<object> elements = new List<object>();

        public void Add(object element)
        {
            elements.Add(element);
        }

        public IEnumerable<T> AllInstances<T>() where T : class
        {
            return elements.OfType<T>();
        }
    }
}
