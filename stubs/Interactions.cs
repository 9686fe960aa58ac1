// Stand-in for Visual Studio: the interactions, lifelines and messages of a sequence diagram.
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
using Microsoft.VisualStudio.Uml.Classes;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Uml.Interactions
{
    public enum MessageSort
    {
        SynchCall,
        AsynchCall,
        Reply
    }

    public interface ILifeline
    {
    }

    public interface IMessage
    {
    }

    public interface ICombinedFragment
    {
    }

    public interface IInteractionUse
    {
    }

    public class CombinedFragment : NamedElement, ICombinedFragment
    {
    }

    public class InteractionUse : NamedElement, IInteractionUse
    {
    }

    /// <summary>
    /// A sequence diagram's interaction. Its lifelines and messages keep diagram order, and each
    /// one added is also added to the model store.
    /// </summary>
    public class Interaction : NamedElement
    {
        private readonly ModelStore modelStore;

        public Interaction(ModelStore modelStore, string name)
        {
            this.modelStore = modelStore;
            Name = name;
            modelStore.Add(this);
        }

        public List<Message> Messages { get; } = new List<Message>();

        /// <summary>
        /// Adds a lifeline typed by a class or an interface, or by nothing when type is null.
        /// </summary>
        public Lifeline AddLifeline(string name, IType type, bool isActor = false)
        {
            Lifeline lifeline = new Lifeline(this, type, isActor) { Name = name };
            modelStore.Add(lifeline);
            return lifeline;
        }

        /// <summary>
        /// Adds a call of an operation, or of nothing when operation is null, below the messages
        /// already added.
        /// </summary>
        public Message AddCall(Lifeline source, Lifeline target, Operation operation, MessageSort sort = MessageSort.SynchCall)
        {
            return Add(new Message(this, source, target, sort, operation, null) { Name = operation?.Name });
        }

        /// <summary>
        /// Adds the reply to a call, from its target back to its source.
        /// </summary>
        public Message AddReply(Message call)
        {
            return Add(new Message(this, call.TargetLifeline, call.SourceLifeline, MessageSort.Reply, null, call) { Name = call.Name });
        }

        private Message Add(Message message)
        {
            Messages.Add(message);
            modelStore.Add(message);
            return message;
        }
    }

    public class Lifeline : NamedElement, ILifeline
    {
        private readonly Interaction interaction;
        private readonly IType type;

        public Lifeline(Interaction interaction, IType type, bool isActor)
        {
            this.interaction = interaction;
            this.type = type;
            Owner = interaction;
            IsActor = isActor;
        }

        public bool IsActor { get; private set; }

        public bool HasReference
        {
            get { return type != null; }
        }

        public string InstanceName
        {
            get { return Name; }
        }

        /// <summary>
        /// The messages that this lifeline sends or receives, in diagram order.
        /// </summary>
        public IEnumerable<Message> AllMessages
        {
            get { return interaction.Messages.Where(m => m.SourceLifeline == this || m.TargetLifeline == this); }
        }

        public IEnumerable<IMessage> GetAllOutgoingMessages()
        {
            return interaction.Messages.Where(m => m.SourceLifeline == this);
        }

        public IType GetUmlType()
        {
            return type;
        }
    }

    public class Message : NamedElement, IMessage
    {
        private readonly IOperation operation;
        private readonly Message call;

        public Message(Interaction interaction, Lifeline source, Lifeline target, MessageSort sort, IOperation operation, Message call)
        {
            Interaction = interaction;
            Owner = interaction;
            SourceLifeline = source;
            TargetLifeline = target;
            MessageSort = sort;
            this.operation = operation;
            this.call = call;
        }

        public Interaction Interaction { get; private set; }

        public Lifeline SourceLifeline { get; private set; }

        public Lifeline TargetLifeline { get; private set; }

        public MessageSort MessageSort { get; private set; }

        /// <summary>
        /// The called operation; a reply has none of its own, its call holds it.
        /// </summary>
        public IOperation GetOperation()
        {
            return operation;
        }

        /// <summary>
        /// The call of a reply, and the reply of a call; null when there is none.
        /// </summary>
        public IMessage GetOppositeMessage()
        {
            return call ?? Interaction.Messages.FirstOrDefault(m => m.call == this);
        }
    }
}
