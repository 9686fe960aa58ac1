// Stand-in for Visual Studio: the diagram that the UML designer shows and its context.
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;

namespace Microsoft.VisualStudio.ArchitectureTools.Extensibility.Presentation
{
    /// <summary>
    /// A diagram and the model store that holds its elements.
    /// </summary>
    public interface IDiagram
    {
        IModelStore ModelStore { get; }
    }

    /// <summary>
    /// Gives the diagram that is open in the designer.
    /// </summary>
    public interface IDiagramContext
    {
        IDiagram CurrentDiagram { get; }
    }

    /// <summary>
    /// The host's diagram over a model store.
    /// </summary>
    public class Diagram : IDiagram
    {
        public Diagram(IModelStore modelStore)
        {
            ModelStore = modelStore;
        }

        public IModelStore ModelStore { get; private set; }
    }

    /// <summary>
    /// The host's diagram context.
    /// </summary>
    public class DiagramContext : IDiagramContext
    {
        public DiagramContext(IDiagram currentDiagram)
        {
            CurrentDiagram = currentDiagram;
        }

        public IDiagram CurrentDiagram { get; private set; }
    }
}
