// Stand-in for Visual Studio: the menu command extension points of the UML designer.
using System;

namespace Microsoft.VisualStudio.Modeling.ExtensionEnablement
{
    /// <summary>
    /// A command that the designer adds to the right-click menu of a diagram.
    /// </summary>
    public interface ICommandExtension
    {
        string Text { get; }

        void QueryStatus(IMenuCommand command);

        void Execute(IMenuCommand command);
    }

    /// <summary>
    /// The menu entry that the designer shows for a command extension.
    /// </summary>
    public interface IMenuCommand
    {
        bool Visible { get; set; }

        bool Enabled { get; set; }
    }

    /// <summary>
    /// The host's menu entry: hidden and disabled until the command says otherwise.
    /// </summary>
    public class MenuCommand : IMenuCommand
    {
        public bool Visible { get; set; }

        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Marks an extension for class diagrams.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ClassDesignerExtensionAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks an extension for sequence diagrams.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SequenceDesignerExtensionAttribute : Attribute
    {
    }
}
