// Stand-in for Visual Studio: the classes, interfaces and operations of a UML model.
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Uml.Classes
{
    /// <summary>
    /// An element with a name, qualified by the names of its owners.
    /// </summary>
    public class NamedElement
    {
        public string Name { get; set; }

        public NamedElement Owner { get; set; }

        public string QualifiedName
        {
            get { return Owner == null ? Name : Owner.QualifiedName + "::" + Name; }
        }
    }

    /// <summary>
    /// The type of a property, a parameter or a lifeline.
    /// </summary>
    public interface IType
    {
    }

    /// <summary>
    /// A type that has features, such as a class or an interface.
    /// </summary>
    public interface IClassifier : IType
    {
    }

    public interface IProperty
    {
        string Name { get; }

        IType Type { get; }
    }

    public enum ParameterDirectionKind
    {
        In,
        InOut,
        Out,
        Return
    }

    public interface IParameter
    {
        string Name { get; }

        IType Type { get; }

        ParameterDirectionKind Direction { get; }
    }

    public interface IOperation
    {
        IEnumerable<IParameter> OwnedParameters { get; }
    }

    public interface IInterfaceRealization
    {
        Interface Contract { get; }
    }

    public class Property : NamedElement, IProperty
    {
        public IType Type { get; set; }
    }

    /// <summary>
    /// The end of an association, an attribute of the classifier that owns it when navigable.
    /// </summary>
    public class MemberEnd : Property
    {
        public bool IsNavigableOwned { get; set; }
    }

    public class Parameter : NamedElement, IParameter
    {
        public IType Type { get; set; }

        public ParameterDirectionKind Direction { get; set; }
    }

    public class Operation : NamedElement, IOperation
    {
        private readonly List<IParameter> ownedParameters = new List<IParameter>();

        public IEnumerable<IParameter> OwnedParameters
        {
            get { return ownedParameters; }
        }

        /// <summary>
        /// Adds a parameter to the operation and returns the operation.
        /// </summary>
        public Operation With(string name, ParameterDirectionKind direction, IType type = null)
        {
            ownedParameters.Add(new Parameter { Name = name, Direction = direction, Type = type, Owner = this });
            return this;
        }
    }

    /// <summary>
    /// What classes and interfaces share: attributes, generals and association ends.
    /// </summary>
    public abstract class Classifier : NamedElement, IClassifier
    {
        public List<IProperty> OwnedAttributes { get; } = new List<IProperty>();

        public List<IClassifier> Generals { get; } = new List<IClassifier>();

        public List<IProperty> AssociationEnds { get; } = new List<IProperty>();

        public IEnumerable<IProperty> GetOutgoingAssociationEnds()
        {
            return AssociationEnds;
        }

        /// <summary>
        /// Adds an attribute to the classifier and returns it.
        /// </summary>
        public Property AddAttribute(string name, IType type = null)
        {
            Property attribute = new Property { Name = name, Type = type, Owner = this };
            OwnedAttributes.Add(attribute);
            return attribute;
        }
    }

    public class Class : Classifier
    {
        public List<IInterfaceRealization> InterfaceRealizations { get; } = new List<IInterfaceRealization>();
    }

    public class Interface : Classifier
    {
    }

    public class InterfaceRealization : IInterfaceRealization
    {
        public Interface Contract { get; set; }
    }
}
