using System.Windows.Controls;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;

using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Interactions;

using System;
using System.Collections.Generic;
using System.Linq;

using IoTEAM.Model.FPAModel.Enumerations;
using IoTEAM.Resources;

namespace IoTEAM.Model.FPAModel.Classes
{
    /// <summary>
    /// The FPAExecutor class select Data Function and Transactional Function candidates and print results.
    /// </summary>
    public class FPAExecutor
    {
        /// <summary>
        /// IModelStore instance.
        /// </summary>
        private IModelStore modelStore;

        /// <summary>
        /// LogWriter instance.
        /// </summary>
        private LogWriter log;

        /// <summary>
        /// FPAResults instance.
        /// stores the results of the FPA analysis.
        /// </summary>
        private FPAResults fpaResults;

        /// <summary>
        /// Getter for FPAResults instance.
        /// </summary>
        public FPAResults FPAResults
        {
            get
            {
                return fpaResults;
            }
        }

        /// <summary>
        /// List of Messages which were used for Transactional Function selection.
        /// </summary>
        private List<Message> messagesUsedInTFs = new List<Message>();

        /// <summary>
        /// Initializes a new instance of the FPAExecutor class.
        /// </summary>
        /// <param name="modelStore">IModelStore instance</param>
        public FPAExecutor(IModelStore modelStore, LogWriter log)
        {
            this.modelStore = modelStore;
            this.log = log;
            // The results object writes to the same log as this executor.
            this.fpaResults = new FPAResults(log);
        }

        /// <summary>
        /// Executes FPA analysis.
        /// </summary>
        public void Execute()
        {
            // Data functions must be selected first, because every transactional-function pattern
            // finds its data functions through GetDataFunctionLifeline, which searches
            // FPAResults.DataFunctions. Warnings come last because they read the results and the
            // list of used messages.
            SelectDFCandidates();
            SelectTFCandidates();
            CheckForWarnings();
        }

        /// <summary>
        /// Finds all attributes of a class, its interfaces and recursively all attributes of super classes and interfaces.
        /// Attributes could be direct properties of a class or interface, or ends of Association links.
        /// </summary>
        /// <param name="umlClass">UML class</param>
        /// <param name="attributes">list of attributes</param>
        void FindAttributesOfClass(Class umlClass, List<IProperty> attributes)
        {
            // Find attributes in Class OwnedProperty attribute.
            foreach (IProperty attr in umlClass.OwnedAttributes)
            {
                // Attributes are de-duplicated by name only, and the first one found wins. The
                // class itself is visited before its bases, so its own attribute hides a base
                // attribute of the same name.
                if (attributes.Any(a => a.Name == attr.Name) == false)
                {
                    attributes.Add(attr);
                }
            }

            // Check for associations.
            IEnumerable<IProperty> outgoingAssociationEnds = umlClass.GetOutgoingAssociationEnds();

            if (outgoingAssociationEnds != null)
            {
                foreach (IProperty property in outgoingAssociationEnds)
                {
                    MemberEnd memberEnd = property as MemberEnd;
                    // Only association ends that are MemberEnds and are navigable-owned count as
                    // attributes. Other ends are ignored.
                    if (memberEnd != null && memberEnd.IsNavigableOwned)
                    {
                        if (attributes.Any(a => a.Name == memberEnd.Name) == false)
                        {
                            attributes.Add(memberEnd);
                        }
                    }
                }
            }

            // Check realized interfaces.
            foreach (IInterfaceRealization interfaceRealization in umlClass.InterfaceRealizations)
            {
                // Only the contract's own attributes are taken. Its association ends and its own
                // Generals are not walked from here.
                foreach (IProperty attr in interfaceRealization.Contract.OwnedAttributes)
                {
                    if (attributes.Any(a => a.Name == attr.Name) == false)
                    {
                        attributes.Add(attr);
                    }
                }
            }
        }

        /// <summary>
        /// Traverses an inheritance tree of a class.
        /// </summary>
        /// <param name="root">root of the tree, which is the initial class to begin a traversal of</param>
        /// <param name="attributes">attributes list used to save all attributes of a class</param>
        void TraverseClassInheritanceTree(Class root, List<IProperty> attributes)
        {
            // The walk is depth-first with the root first, which gives the shadowing order
            // described in FindAttributesOfClass. Reaching a shared base twice adds nothing,
            // because names are de-duplicated.
            FindAttributesOfClass(root, attributes);

            foreach (var baseClassifier in root.Generals)
            {
                Class baseClass = baseClassifier as Class;
                TraverseClassInheritanceTree(baseClass, attributes);
            }
        }

        /// <summary>
        /// Finds all attributes of an interface, and recursively all attributes of derived interfaces.
        /// Attributes could be direct properties of an interface or ends of Association links.
        /// </summary>
        /// <param name="umlInterface">UML interface</param>
        /// <param name="attributes">list of attributes</param>
        void FindAttributesOfInterface(Interface umlInterface, List<IProperty> attributes)
        {
            // Find attributes in Class OwnedProperty attribute.
            foreach (IProperty attr in umlInterface.OwnedAttributes)
            {
                if (attributes.Any(a => a.Name == attr.Name) == false)
                {
                    attributes.Add(attr);
                }
            }

            // Check for associations.
            IEnumerable<IProperty> outgoingAssociationEnds = umlInterface.GetOutgoingAssociationEnds();

            if (outgoingAssociationEnds != null)
            {
                foreach (IProperty property in outgoingAssociationEnds)
                {
                    MemberEnd memberEnd = property as MemberEnd;
                    if (memberEnd != null && memberEnd.IsNavigableOwned)
                    {
                        if (attributes.Any(a => a.Name == memberEnd.Name) == false)
                        {
                            attributes.Add(memberEnd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Traverses an inheritance tree of an interface.
        /// </summary>
        /// <param name="root">root of the tree, which is the initial interface to begin a traversal of</param>
        /// <param name="attributes">attributes list used to save all attributes of an interface</param>
        void TraverseInterfaceInheritanceTree(Interface root, List<IProperty> attributes)
        {
            // The root's attributes come before anything reached through Generals, so names on the
            // root take precedence.
            FindAttributesOfInterface(root, attributes);

            foreach (var derivedInterfaceClassifier in root.Generals)
            {
                Interface derivedInterface = derivedInterfaceClassifier as Interface;
                TraverseInterfaceInheritanceTree(derivedInterface, attributes);
            }
        }

        /// <summary>
        /// Selects Data Function candidates and store them into FPAResults object instance.
        /// </summary>
        void SelectDFCandidates()
        {
            IEnumerable<ILifeline> allLifelines = modelStore.AllInstances<ILifeline>();

            foreach (var lifelineI in allLifelines)
            {
                Lifeline lifeline = lifelineI as Lifeline;

                // Check for the lifeline type [DF: isActor==false, Class/Interface/AL: hasRef==true]
                if (lifeline.IsActor == false && lifeline.HasReference == true)
                {
                    // Check for at least one incoming message with non-zero number of parameters.
                    int incomingMsgNumber = 0;
                    // Messages are counted in either direction. Only messages whose other end is
                    // also a non-actor lifeline with a reference are counted, so a lifeline that
                    // only talks to actors never becomes a data function.
                    IEnumerable<Message> messages = lifeline.AllMessages;
                    foreach (var msg in messages)
                    {
                        if ((msg.SourceLifeline == lifeline 
                            && msg.TargetLifeline != null && msg.TargetLifeline.IsActor == false && msg.TargetLifeline.HasReference == true)
                            
                            || (msg.TargetLifeline == lifeline 
                            && msg.SourceLifeline != null && msg.SourceLifeline.IsActor == false && msg.SourceLifeline.HasReference == true))
                        {
                            // A message counts only if it has at least one parameter. For a call
                            // this means In or InOut parameters. For a reply it means non-In
                            // parameters of the opposite call's operation.
                            if (GetMessageParametersNumber(msg) > 0)
                            {
                                incomingMsgNumber++;
                            }
                        }
                    }

                    if (incomingMsgNumber > 0)
                    {
                        // If there are multiple classes assigned to one lifeline, then the first one will be used.
                        IType umlType = lifeline.GetUmlType();
                        List<IProperty> attributes = new List<IProperty>();

                        // This is an exact runtime type check, so a type derived from Class or
                        // Interface is not matched by either branch.
                        if (umlType.GetType() == typeof(Class))
                        {
                            Class umlClass = umlType as Class;
                            TraverseClassInheritanceTree(umlClass, attributes);
                        }
                        else if (umlType.GetType() == typeof(Interface))
                        {
                            Interface umlInterface = umlType as Interface;
                            TraverseInterfaceInheritanceTree(umlInterface, attributes);
                        }

                        // A class or interface with no attributes at all, including inherited and
                        // association attributes, gives no data function.
                        if ((umlType.GetType() == typeof(Class) || umlType.GetType() == typeof(Interface)) && attributes.Count() > 0)
                        {
                            DataFunction df = new DataFunction();
                            df.DFClassifier = umlType as IClassifier;
                            // The data function is named after the lifeline instance, not after
                            // its type.
                            df.Name = lifeline.InstanceName;
                            df.Attributes = attributes;

                            //Add new DF to the FPAResults.
                            this.FPAResults.AddNewDataFunction(df);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects Transactional Functions and store them into FPAResults object instance.
        /// </summary>
        void SelectTFCandidates()
        {
            IEnumerable<ILifeline> allLifelines = modelStore.AllInstances<ILifeline>();
            
            foreach (var lifelineI in allLifelines)
            {
                Lifeline lifeline = lifelineI as Lifeline;

                // Check for the lifeline type [AL: isActor==true, hasRef==true]
                if (lifeline.IsActor == true && lifeline.HasReference == true)
                {
                    // Outgoing iteration. Every result sequence is a potential TF.
                    IEnumerable<IMessage> outgoingMessages = lifeline.GetAllOutgoingMessages();

                    foreach (var msgI in outgoingMessages)
                    {
                        // Each outgoing message of an actor starts a fresh sequence. The sequence
                        // may come back empty, and SelectAppropriatePattern then does nothing.
                        List<Message> potentialSequence = new List<Message>();
                        TraversePotentialMessagesSequence(msgI as Message, lifeline, potentialSequence);
                        SelectAppropriatePattern(potentialSequence);
                    }
                }
            }

            // Handle unused messages.
            HandleUnusedMessages();
        }

        /// <summary>
        /// Selects an appropriate pattern for the message sequence, or skips the sequence if it doesn't meet a pattern.
        /// </summary>
        /// <param name="potentialSequence">list of messages which form the sequence</param>
        void SelectAppropriatePattern(List<Message> potentialSequence)
        {
            // The length of the sequence selects the branch. An empty list matches none of the
            // branches.
            int potentialSequenceLength = potentialSequence.Count();
            Message firstMsg = null;
            Message secondMsg = null;
            Message lastMsg = null;

            if (potentialSequenceLength == 1)
            {
                // A single message from an actor is treated as an input. Any other single message
                // is tried as an output from a data function.
                firstMsg = potentialSequence[0];
                if (firstMsg != null && firstMsg.SourceLifeline != null && firstMsg.SourceLifeline.IsActor)
                {
                    HandlePattern1(potentialSequence);
                }
                else
                {
                    HandlePattern2(potentialSequence);
                }
            }

            else if (potentialSequenceLength == 2)
            {
                firstMsg = potentialSequence[0];
                secondMsg = potentialSequence[1];

                // The sequence starts at an actor and ends at an actor. Two lifelines count as the
                // same actor when they are the same object or share a qualified name.
                if (firstMsg != null && firstMsg.SourceLifeline != null && secondMsg != null && secondMsg.TargetLifeline != null
                    && firstMsg.SourceLifeline.IsActor && secondMsg.TargetLifeline.IsActor)
                {
                    if (firstMsg.SourceLifeline == secondMsg.TargetLifeline || firstMsg.SourceLifeline.QualifiedName == secondMsg.TargetLifeline.QualifiedName)
                    {
                        int numOfSecondMsgParameters = 0;
                        // A reply's parameters come from the operation of its opposite call. Every
                        // non-In direction is counted. For example, an operation (in a, out b)
                        // with a return value gives 2.
                        Message oppositeFirstMsg = secondMsg.GetOppositeMessage() as Message;
                        
                        if (secondMsg.MessageSort == MessageSort.Reply)
                        {
                            var operation = oppositeFirstMsg.GetOperation();
                            if (operation != null)
                            {
                                foreach (IParameter parameter in operation.OwnedParameters)
                                {
                                    if (parameter.Direction != ParameterDirectionKind.In)
                                    {
                                        numOfSecondMsgParameters++;
                                    }
                                }
                            }
                        }

                        // The pair is handled only when the second message has no opposite or its
                        // opposite is the first message. A reply to some other call leaves the
                        // pair unhandled.
                        if (oppositeFirstMsg == null || oppositeFirstMsg == firstMsg)
                        {
                            // A round trip whose reply carries data is a query or output. A reply
                            // with no outgoing parameters only acknowledges, so the call is
                            // counted as an input.
                            if (secondMsg.MessageSort != MessageSort.Reply 
                                || (secondMsg.MessageSort == MessageSort.Reply && numOfSecondMsgParameters > 0))
                            {
                                HandlePattern3(potentialSequence);
                            }
                            else
                            {
                                HandlePattern1(potentialSequence);
                            }
                        }
                    }
                    else
                    {
                        // The pair goes from one actor to a different actor, so each message is
                        // handled on its own.
                        HandlePattern4(potentialSequence);
                    }
                }
                
                else if (firstMsg != null && firstMsg.SourceLifeline != null && secondMsg != null && secondMsg.TargetLifeline != null 
                    && firstMsg.TargetLifeline.IsActor && secondMsg.SourceLifeline.IsActor)
                {
                    // The sequence is a data function calling an actor, followed by the actor's
                    // reply. It is only an output when the reply returns nothing and belongs to
                    // this call.
                    if (secondMsg.MessageSort == MessageSort.Reply)
                    {
                        int replyMsgOutgoingParamNumber = 0;
                        foreach (IParameter parameter in firstMsg.GetOperation().OwnedParameters)
                        {
                            if (parameter.Direction != ParameterDirectionKind.In)
                            {
                                replyMsgOutgoingParamNumber++;
                            }
                        }

                        if (replyMsgOutgoingParamNumber == 0 && 
                            (secondMsg.GetOppositeMessage() == firstMsg || secondMsg.GetOppositeMessage() == null))
                        {
                            HandlePattern2(potentialSequence);
                        }
                    }
                }

                else if (firstMsg.SourceLifeline.IsActor || firstMsg.TargetLifeline.IsActor || secondMsg.SourceLifeline.IsActor || secondMsg.TargetLifeline.IsActor)
                {
                    // The two messages do not fit one pattern, so each is re-paired with its
                    // opposite message and evaluated again.
                    SelectPatternRecursivelyForTwoMessages(firstMsg, secondMsg);
                }
            }

            else if (potentialSequenceLength > 2)
            {
                firstMsg = potentialSequence[0];
                lastMsg = potentialSequence[potentialSequenceLength - 1];

                // Checking for the dominant pattern.
                if (firstMsg == null || firstMsg.SourceLifeline == null || !firstMsg.SourceLifeline.IsActor)
                {
                    // Longer sequences are only considered when they start at an actor.
                    return;
                }
                else
                {
                    // The sequence ends at the same actor that started it, which makes it the
                    // dominant path.
                    if (lastMsg != null && lastMsg.TargetLifeline != null && lastMsg.TargetLifeline.IsActor 
                        && (firstMsg.SourceLifeline == lastMsg.TargetLifeline || firstMsg.SourceLifeline.QualifiedName == lastMsg.TargetLifeline.QualifiedName))
                    {
                        HandlePattern5(potentialSequence);
                    }
                    else if (lastMsg != null && lastMsg.TargetLifeline != null && lastMsg.TargetLifeline.IsActor == false)
                    {
                        // Only the first two messages are re-evaluated as pairs. The rest of the
                        // sequence is not examined here.
                        secondMsg = potentialSequence[1];
                        SelectPatternRecursivelyForTwoMessages(firstMsg, secondMsg);
                    }
                }
            }
        }

        /// <summary>
        /// Selects the underlying pattern for each of two messages, paired with its opposite message.
        /// </summary>
        /// <param name="first">the first message</param>
        /// <param name="second">the second message</param>
        void SelectPatternRecursivelyForTwoMessages(Message first, Message second)
        {
            Message firstOpposite = first.GetOppositeMessage() as Message;
            Message secondOpposite = second.GetOppositeMessage() as Message;

            List<Message> firstPair = new List<Message>();
            List<Message> secondPair = new List<Message>();

            // Each pair is built in the order call then reply. A reply is preceded by its opposite
            // message. A call without an opposite gives a pair with one element.
            if (first.MessageSort != MessageSort.Reply)
            {
                firstPair.Add(first);
                if (firstOpposite != null)
                {
                    firstPair.Add(firstOpposite);
                }
            }
            else
            {
                firstPair.Add(firstOpposite);
                firstPair.Add(first);
            }

            if (second.MessageSort != MessageSort.Reply)
            {
                secondPair.Add(second);
                if (secondOpposite != null)
                {
                    secondPair.Add(secondOpposite);
                }
            }
            else
            {
                secondPair.Add(secondOpposite);
                secondPair.Add(second);
            }

            SelectAppropriatePattern(firstPair);
            SelectAppropriatePattern(secondPair);
        }

        /// <summary>
        /// Gets all outgoing parameters of a reply message.
        /// </summary>
        /// <param name="msg">reply message instance</param>
        /// <returns>outgoing (non-in) parameters of a reply message</returns>
        List<IParameter> GetOutgoingParametersOfReplyMessage(Message msg)
        {
            // This method accepts only reply messages.
            if (msg.MessageSort != MessageSort.Reply)
            {
                throw new ArgumentException(StringResources.MessageReplyExpected + msg.MessageSort, "msg");
            }

            List<IParameter> parameters = new List<IParameter>();

            // The reply's outgoing parameters are the Out, InOut and return parameters of the
            // operation invoked by the opposite call.
            var operation = (msg.GetOppositeMessage() as Message).GetOperation();
            if (operation != null)
            {
                foreach (IParameter parameter in operation.OwnedParameters)
                {
                    if (parameter.Direction != ParameterDirectionKind.In)
                    {
                        parameters.Add(parameter);
                    }
                }
            }

            return parameters;
        }

        /// <summary>
        /// Gets all incoming parameters of a message.
        /// </summary>
        /// <param name="msg">message</param>
        /// <returns>incoming parameters of a message</returns>
        List<IParameter> GetIncomingParametersOfMessage(Message msg)
        {
            List<IParameter> parameters = new List<IParameter>();

            var operation = msg.GetOperation();
            if (operation != null)
            {
                foreach (IParameter parameter in operation.OwnedParameters)
                {
                    // InOut parameters are counted here and also on the reply side. For example,
                    // (in a, inout b, out c) with a return value gives 2 for the call and 3 for
                    // the reply.
                    if (parameter.Direction == ParameterDirectionKind.In ||
                        parameter.Direction == ParameterDirectionKind.InOut)
                    {
                        parameters.Add(parameter);
                    }
                }
            }
            return parameters;
        }

        /// <summary>
        /// Gets all parameters of a message.
        /// </summary>
        /// <param name="msg">message</param>
        /// <returns>parameters of a message</returns>
        List<IParameter> GetMessageParameters(Message msg)
        {
            List<IParameter> parameters;

            // A message with no operation yields an empty list, so its parameter count is 0.
            if (msg.MessageSort == MessageSort.Reply)
            {
                parameters = GetOutgoingParametersOfReplyMessage(msg);
            }
            else
            {
                parameters = GetIncomingParametersOfMessage(msg);
            }
            return parameters;
        }

        /// <summary>
        /// Gets the number of parameters of a message.
        /// </summary>
        /// <param name="msg">message</param>
        /// <returns>parameter number for a message</returns>
        int GetMessageParametersNumber(Message msg)
        {
            return GetMessageParameters(msg).Count();
        }

        /// <summary>
        /// Handles "incoming functional path" pattern.
        /// </summary>
        /// <param name="messages">list of messages which form the sequence</param>
        void HandlePattern1(List<Message> messages)
        {
            // Check if the pattern is suitable for this selection method.
            if (messages == null)
            {
                throw new ArgumentNullException("messages");
            }
            // Allowed forms are a single message, or a message followed by a reply.
            if (messages.Count() != 1 && (messages.Count() != 2 || messages[1].MessageSort != MessageSort.Reply))
            {
                throw new ArgumentException(StringResources.Pattern1SequenceLength, "messages");
            }
            // A reply that returns data would make this a query or output, so pattern 1 refuses
            // it.
            if (messages.Count() == 2 && messages[1].MessageSort == MessageSort.Reply && GetMessageParametersNumber(messages[1]) != 0)
            {
                throw new ArgumentException(StringResources.ReplyWithoutOutgoingParametersExpected, "messages");
            }

            Message msg = messages[0];

            // This is an external input: the actor sends to a data function. The DET count is the
            // number of parameters of the first message only.
            DataFunction df = GetDataFunctionLifeline(msg.TargetLifeline);
            int numOfMsgParameters = GetMessageParametersNumber(msg);

            // If any condition fails, nothing is recorded and the messages stay unused.
            if (msg != null && msg.SourceLifeline != null && msg.SourceLifeline.IsActor && df != null && numOfMsgParameters > 0)
            {
                TransactionalFunction tf = new TransactionalFunction();
                tf.Type = TFType.EI;
                tf.DETCount = numOfMsgParameters;
                tf.TFMessagesList = messages;
                tf.AddNewDataFunction(df);

                // The data function links the new transactional function only when the results
                // accept it, so the data function never lists a function that the results
                // rejected.
                if (this.FPAResults.AddNewTransactionalFunction(tf))
                {
                    df.AddNewTransactionalFunction(tf);
                }
                // Union keeps each message only once, so CheckForWarnings checks each used message
                // a single time. Messages are marked as used even when AddNewTransactionalFunction
                // returns false.
                messagesUsedInTFs = messagesUsedInTFs.Union(messages).ToList();
            }
        }

        /// <summary>
        /// Checks if all message arguments are same as DF attributes.
        /// </summary>
        /// <param name="msg">message</param>
        /// <param name="df">data function</param>
        /// <returns>true if every argument matches a DF attribute by name and type, false otherwise</returns>
        bool AreAllMessageArgumentsSameAsDFAttributes(Message msg, DataFunction df)
        {
            List<IParameter> parameters = GetMessageParameters(msg);

            foreach (var argument in parameters)
            {
                // Types are compared by reference on the IType objects, so they must be the same
                // model element, not just share a name.
                if (df.Attributes.Any(attr => attr.Name == argument.Name && attr.Type == argument.Type) == false)
                {
                    return false;
                }
            }
            // A message with no parameters returns true here, but every caller requires at least
            // one parameter beforehand.
            return true;
        }

        /// <summary>
        /// Handles "outgoing functional path" pattern.
        /// </summary>
        /// <param name="messages">list of messages which form the sequence</param>
        void HandlePattern2(List<Message> messages)
        {
            // Check if the pattern is suitable for this selection method.
            if (messages == null)
            {
                throw new ArgumentNullException("messages");
            }
            if (messages.Count() != 1 && (messages.Count() != 2 || messages[1].MessageSort != MessageSort.Reply))
            {
                throw new ArgumentException(StringResources.Pattern2SequenceLength, "messages");
            }
            if (messages.Count() == 2 && messages[1].MessageSort == MessageSort.Reply && GetMessageParametersNumber(messages[1]) != 0)
            {
                throw new ArgumentException(StringResources.ReplyWithoutOutgoingParametersExpected, "messages");
            }

            Message msg = messages[0];

            // Here the data function is the sender and an actor is the receiver.
            DataFunction df = GetDataFunctionLifeline(msg.SourceLifeline);
            int numOfMsgParameters = GetMessageParametersNumber(msg);

            if (msg != null && msg.TargetLifeline != null && msg.TargetLifeline.IsActor && df != null && numOfMsgParameters > 0)
            {
                TransactionalFunction tf = new TransactionalFunction();

                // If every parameter is an attribute of the data function, the data is returned as
                // stored, which is a query. Otherwise it is derived, which is an output.
                if (AreAllMessageArgumentsSameAsDFAttributes(msg, df))
                {
                    tf.Type = TFType.EQ;
                }
                else
                {
                    tf.Type = TFType.EO;
                }
                
                tf.DETCount = numOfMsgParameters;
                tf.TFMessagesList = messages;
                tf.AddNewDataFunction(df);

                if (this.FPAResults.AddNewTransactionalFunction(tf))
                {
                    df.AddNewTransactionalFunction(tf);
                }
                messagesUsedInTFs = messagesUsedInTFs.Union(messages).ToList();
            }
        }

        /// <summary>
        /// Handles "between functional paths" pattern.
        /// </summary>
        /// <param name="messages">list of messages which form the sequence</param>
        void HandlePattern3(List<Message> messages)
        {
            // Check if the pattern is suitable for this selection method.
            if (messages == null)
            {
                throw new ArgumentNullException("messages");
            }
            if (messages.Count() != 2)
            {
                throw new ArgumentException(StringResources.Pattern3SequenceLength, "messages");
            }

            Message firstMsg = messages[0];
            Message secondMsg = messages[1];

            // Both messages must involve the same data function, and the second must return to the
            // actor that sent the first.
            DataFunction dfInFirst = GetDataFunctionLifeline(firstMsg.TargetLifeline);
            DataFunction dfInSecond = GetDataFunctionLifeline(secondMsg.SourceLifeline);

            // Only the second message, which is the one returning to the actor, gives the DET
            // count and the EQ/EO classification.
            int numOfMsgParameters = GetMessageParametersNumber(secondMsg);

            if (firstMsg != null && secondMsg != null 
                && dfInFirst != null && dfInFirst == dfInSecond
                && firstMsg.SourceLifeline != null && firstMsg.SourceLifeline.IsActor
                && secondMsg.TargetLifeline != null && secondMsg.TargetLifeline.IsActor
                && (firstMsg.SourceLifeline == secondMsg.TargetLifeline || firstMsg.SourceLifeline.QualifiedName == secondMsg.TargetLifeline.QualifiedName)
                && numOfMsgParameters > 0)
            {
                TransactionalFunction tf = new TransactionalFunction();

                if (AreAllMessageArgumentsSameAsDFAttributes(secondMsg, dfInSecond))
                {
                    tf.Type = TFType.EQ;
                }
                else
                {
                    tf.Type = TFType.EO;
                }

                tf.DETCount = numOfMsgParameters;
                tf.TFMessagesList = messages;

                tf.AddNewDataFunction(dfInSecond);

                if (this.FPAResults.AddNewTransactionalFunction(tf))
                {
                    dfInSecond.AddNewTransactionalFunction(tf);
                }
                messagesUsedInTFs = messagesUsedInTFs.Union(messages).ToList();
            }
        }

        /// <summary>
        /// Handles "cross boundaries" pattern.
        /// </summary>
        /// <param name="messages">list of messages which form the sequence</param>
        void HandlePattern4(List<Message> messages)
        {
            // Check if the pattern is suitable for this selection method.
            if (messages == null)
            {
                throw new ArgumentNullException("messages");
            }
            if (messages.Count() != 2)
            {
                throw new ArgumentException(StringResources.Pattern4SequenceLength, "messages");
            }

            // Each message is wrapped alone. The first is validated as an input and the second as
            // an output, and either one may record nothing.
            List<Message> firstPair = new List<Message>();
            firstPair.Add(messages[0]);

            List<Message> secondPair = new List<Message>();
            secondPair.Add(messages[1]);

            HandlePattern1(firstPair);
            HandlePattern2(secondPair);
        }

        /// <summary>
        /// Handles "dominant functional path" pattern.
        /// </summary>
        /// <param name="messages">list of messages which form the sequence</param>
        void HandlePattern5(List<Message> messages)
        {
            // Check if the pattern is suitable for this selection method.
            if (messages == null)
            {
                throw new ArgumentNullException("messages");
            }
            int messagesCount = messages.Count();

            if (messagesCount < 3)
            {
                throw new ArgumentException(StringResources.Pattern5SequenceLength, "messages");
            }

            Message firstMsg = messages[0];
            Message lastMsg = messages[messagesCount - 1];

            // Message i must start from the data function that message i-1 targeted. For actor to
            // D1 to D2 to actor, D1 and D2 are collected and df ends as D2.
            DataFunction df = GetDataFunctionLifeline(firstMsg.TargetLifeline);
            bool connection = true;
            List<DataFunction> intermediateLifelines = new List<DataFunction>();

            // Check for the connections between messages in order to go forward (from first to last).
            for (int i = 1; i < messagesCount - 1; i++)
            {
                // A gap in the chain, or a hop to a lifeline that is not a data function, stops
                // the walk and no transactional function is recorded.
                if (df == null || df != GetDataFunctionLifeline(messages[i].SourceLifeline))
                {
                    connection = false;
                    break;
                }

                intermediateLifelines.Add(df);
                df = GetDataFunctionLifeline(messages[i].TargetLifeline);
            }

            // The data function that returns to the actor is referenced too. The list is read only
            // when the chain held.
            intermediateLifelines.Add(df);

            int numOfMsgParameters = GetMessageParametersNumber(lastMsg);

            if (firstMsg != null && lastMsg != null && connection == true
                && firstMsg.SourceLifeline != null && firstMsg.SourceLifeline.IsActor
                && lastMsg.TargetLifeline != null && lastMsg.TargetLifeline.IsActor
                && (firstMsg.SourceLifeline == lastMsg.TargetLifeline || firstMsg.SourceLifeline.QualifiedName == lastMsg.TargetLifeline.QualifiedName)
                && numOfMsgParameters > 0)
            {
                TransactionalFunction tf = new TransactionalFunction();

                // The data function compared with the last message is the target of the
                // second-to-last message.
                if (AreAllMessageArgumentsSameAsDFAttributes(lastMsg, df))
                {
                    tf.Type = TFType.EQ;
                }
                else
                {
                    tf.Type = TFType.EO;
                }

                tf.DETCount = numOfMsgParameters;
                tf.TFMessagesList = messages;
            
                // The function is attached to each data function collected along the chain. A
                // chain that passes the same data function twice collects it twice.
                foreach (var thisDF in intermediateLifelines)
                {
                    tf.AddNewDataFunction(thisDF);
                }

                if (this.FPAResults.AddNewTransactionalFunction(tf))
                {
                    foreach (var thisDF in intermediateLifelines)
                    {
                        thisDF.AddNewTransactionalFunction(tf);
                    }   
                }
                messagesUsedInTFs = messagesUsedInTFs.Union(messages).ToList();
            }
        }

        
        /// <summary>
        /// Gets the next outgoing message for the current message on the current lifeline.
        /// </summary>
        /// <param name="lifeline">current lifeline</param>
        /// <param name="current">current message</param>
        /// <returns>next outgoing message for the current message on the current lifeline</returns>
        Message GetNextOutgoingMessage(Lifeline lifeline, Message current)
        {
            if (current == null || lifeline == null)
            {
                return null;
            }
            else 
            {
                IEnumerable<Message> allMessages = lifeline.AllMessages;
                int totalNumOfMessages = allMessages.Count();
                int i = 0;

                // The current message is located by position in the order AllMessages yields. If
                // it is not on this lifeline, the index runs past the end and null is returned.
                while (i < totalNumOfMessages && allMessages.ElementAt(i) != current)
                {
                    i++;
                }

                // Current message position: i
                i++;

                while (i < totalNumOfMessages)
                {
                    Message message = allMessages.ElementAt(i);
                    // Only messages sent by this lifeline qualify. Incoming messages in between
                    // are skipped.
                    if (message.SourceLifeline == lifeline)
                    {
                        return message;
                    }
                    i++;
                }

                return null;
            }
        }

        /// <summary>
        /// Checks if the lifeline is a data function.
        /// </summary>
        /// <param name="lifeline">lifeline</param>
        /// <returns>true if data function, false otherwise</returns>
        bool IsDataFunctionLifeline(Lifeline lifeline)
        {
            return GetDataFunctionLifeline(lifeline) != null;
        }

        /// <summary>
        /// Gets the data function for the lifeline.
        /// </summary>
        /// <param name="lifeline">lifeline</param>
        /// <returns>data function or null</returns>
        DataFunction GetDataFunctionLifeline(Lifeline lifeline)
        {
            // Actors are never data functions. Other lifelines return the first selected data
            // function whose CoversLifeline accepts them, so this method needs SelectDFCandidates
            // to have run.
            if (lifeline == null || lifeline.IsActor == true)
            {
                return null;
            }
            else
            {
                foreach (var df in FPAResults.DataFunctions)
                {
                    if (df.CoversLifeline(lifeline))
                    {
                        return df;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// This method is a back-and-forth traversal method to construct basic sequence levels.
        /// </summary>
        /// <param name="startMsg">Message instance</param>
        /// <param name="startLifeline">Lifeline instance</param>
        /// <param name="potentialSequence">List of messages which form one message sequence</param>
        void TraversePotentialMessagesSequence(Message startMsg, Lifeline startLifeline, List<Message> potentialSequence)
        {
            // A sequence never starts with a reply, so an actor's outgoing reply starts nothing.
            if (startMsg.MessageSort == MessageSort.Reply && potentialSequence.Count() == 0)
            {
                return;
            }
            
            // Skipping always follows the outgoing messages of the original source lifeline, even
            // when the starting message changes.
            var source = startMsg.SourceLifeline;
            var target = startMsg.TargetLifeline;

            // Step 1 skips messages that have no operation, and messages aimed at a lifeline that
            // is neither a data function nor an actor. It returns with the sequence unchanged when
            // it runs out of messages.
            bool isDataFunction = IsDataFunctionLifeline(target);

            // Forward until an active lifeline. (1)
            while (startMsg != null 
                && ((startMsg.GetOperation() == null && startMsg.MessageSort != MessageSort.Reply)
                || (startMsg.MessageSort == MessageSort.Reply && (startMsg.GetOppositeMessage() as Message).GetOperation() == null)
                || (isDataFunction == false && target != null && target.IsActor == false)))
            {
                startMsg = GetNextOutgoingMessage(source, startMsg);
                if (startMsg == null)
                {
                    return;
                }
                target = startMsg.TargetLifeline;
                isDataFunction = IsDataFunctionLifeline(target);
            }

            // Local variable with the name of the initial actor lifeline in a sequence.
            string currentActorLifelineQualifiedName = "";
            // The first message of the sequence identifies the actor that began it. It is read
            // only when the sequence is not empty.
            int numOfPotentialSequenceElements = potentialSequence.Count();
            if (numOfPotentialSequenceElements > 0)
            {
                currentActorLifelineQualifiedName = potentialSequence[0].SourceLifeline.QualifiedName;
            }

            // Forward until an actor lifeline or until a lifeline already traversed. (2)
            if (target != null && target.IsActor && potentialSequence.Count() > 0 && currentActorLifelineQualifiedName != target.QualifiedName)
            {
                // Step 2 skips messages aimed at other actors, because only a return to the
                // starting actor closes the sequence. If no such message remains, the method
                // returns with what has been collected so far.
                while (startMsg != null 
                    && ((target != null && target.IsActor && currentActorLifelineQualifiedName != target.QualifiedName)
                    || (startMsg.GetOperation() == null && startMsg.MessageSort != MessageSort.Reply)
                    || (startMsg.MessageSort == MessageSort.Reply && (startMsg.GetOppositeMessage() as Message).GetOperation() == null)
                    || (isDataFunction == false && currentActorLifelineQualifiedName != target.QualifiedName)))
                {
                    startMsg = GetNextOutgoingMessage(source, startMsg);
                    if (startMsg == null)
                    {
                        return;
                    }
                    target = startMsg.TargetLifeline;
                    isDataFunction = IsDataFunctionLifeline(target);
                }
            }

            // End of forwarding. (3)
            if (isDataFunction == true || 
                
                (target != null && target.IsActor == true && potentialSequence.Count() > 0 && (potentialSequence[0].SourceLifeline == target || potentialSequence[0].SourceLifeline.QualifiedName == target.QualifiedName))
                )
            {
                // Sequence is complete: add detected message to the potential sequence.
                potentialSequence.Add(startMsg);

                // Get the next outgoing message from the target in order to continue with a recursive call.
                var nextMessage = GetNextOutgoingMessage(target, startMsg);
                // The walk continues only from a data function. Reaching the starting actor ends
                // the sequence, so at most one return to the actor is added.
                if (nextMessage != null && isDataFunction == true)
                {
                    TraversePotentialMessagesSequence(nextMessage, target, potentialSequence);
                }
            }
        }

        /// <summary>
        /// Handle the remaining unused messages.
        /// </summary>
        void HandleUnusedMessages()
        {
            // Messages that no sequence used get a second chance here as direct call/reply pairs.
            // This is why it runs only after all actor sequences have been traversed.
            List<IMessage> allMessagesI = modelStore.AllInstances<IMessage>().ToList();
            
            // Loop from the last position to the first one.
            // Warning: Don't use foreach, because collection which is changed within the loop causes an exception.
            for (int i = allMessagesI.Count() - 1; i >= 0; i--)
            {
                Message msg = allMessagesI[i] as Message;

                // Remove used messages and messages which don't connect an actor with a data function.
                if (messagesUsedInTFs.Contains(msg) || msg.SourceLifeline == null || msg.TargetLifeline == null ||
                    (msg.SourceLifeline.IsActor == false && IsDataFunctionLifeline(msg.SourceLifeline) == false) ||
                    (msg.TargetLifeline.IsActor == false && IsDataFunctionLifeline(msg.TargetLifeline) == false) ||
                    ((msg.MessageSort == MessageSort.Reply ? msg.GetOppositeMessage() as Message : msg).GetOperation() == null) ||
                    (
                        (msg.SourceLifeline.IsActor && msg.TargetLifeline.IsActor) || (IsDataFunctionLifeline(msg.SourceLifeline) && IsDataFunctionLifeline(msg.TargetLifeline))
                    )
                   )
                {
                    // Removing at index i shifts only entries above i, which the backward loop has
                    // already visited.
                    allMessagesI.RemoveAt(i);
                }
            }

            foreach (var msgI in allMessagesI)
            {
                Message msg = msgI as Message;

                // The kept messages have exactly one actor end and one data-function end, and they,
                // or the call of a reply, have an operation.
                List<Message> potentialSequence = new List<Message>();

                // If one of the messages is a reply message, we should always use the opposite direction for the potential sequence
                // in order not to miss the case #21 (single reply).
                if (messagesUsedInTFs.Contains(msg) == false)
                {
                    // This is checked again inside the loop because handling an earlier entry
                    // marks its opposite message as used. Without the check, the same pair would
                    // be counted twice.
                    if (msg.MessageSort != MessageSort.Reply)
                    {
			            potentialSequence.Add(msg);
			            if (msg.GetOppositeMessage() != null)
			            {
                            potentialSequence.Add(msg.GetOppositeMessage() as Message);
			            }
                    }
                    else
                    {
                        // A reply is put after its call, so the pattern handlers always see the
                        // call first.
                        potentialSequence.Add(msg.GetOppositeMessage() as Message);
                        potentialSequence.Add(msg);
                    }

                    Message lastMessage = potentialSequence[potentialSequence.Count() - 1];

                    // Direct call to the HandlePatternY, to avoid sequence calculations.
                    if (potentialSequence[0].SourceLifeline.IsActor == false)
                    {
                        // From a data function to an actor it becomes an output or query. A reply
                        // that returns data in this direction records nothing.
                        if (lastMessage.MessageSort != MessageSort.Reply || GetOutgoingParametersOfReplyMessage(lastMessage).Count() == 0)
                        {
                            HandlePattern2(potentialSequence);
                        }   
                    }
                    else
                    {
                        // From an actor, a reply without data makes it an input, and a reply with
                        // data makes it a query or output.
                        if (lastMessage.MessageSort != MessageSort.Reply || GetOutgoingParametersOfReplyMessage(lastMessage).Count() == 0)
                        {
                            HandlePattern1(potentialSequence);
                        }
                        else
                        {
                            HandlePattern3(potentialSequence);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks for unusual cases and prints warnings.
        /// </summary>
        void CheckForWarnings()
        {
            // Count of found DFs is 0.
            if (this.FPAResults.DataFunctions.Count() == 0)
            {
                log.Warning(StringResources.NoDFsDetected);
            }

            // Count of found TFs is 0.
            if (this.FPAResults.TFCount == 0)
            {
                log.Warning(StringResources.NoTFsDetected);
            }

            // Check for combined fragment instances.
            IEnumerable<ICombinedFragment> combinedFragments = modelStore.AllInstances<ICombinedFragment>();
            // These warnings are model-wide. Combined fragments and interaction uses are not
            // looked into by the traversal.
            if (combinedFragments.Count() > 0)
            {
                log.Warning(StringResources.CombinedFragmentsDetected);
            }

            // Check for interaction uses.
            IEnumerable<IInteractionUse> interactionUses = modelStore.AllInstances<IInteractionUse>();
            if (interactionUses.Count() > 0)
            {
                log.Warning(StringResources.InteractionUsesDetected);
            }
            
            // Check for actor lifelines with missing reference
            IEnumerable<ILifeline> allLifelines = modelStore.AllInstances<ILifeline>();
            foreach (var lifelineI in allLifelines)
            {
                Lifeline lifeline = lifelineI as Lifeline;

                // [AL: isActor==true, hasRef==false]
                if (lifeline.IsActor == true && lifeline.HasReference == false)
                {
                    // Actors without a reference never start a sequence in SelectTFCandidates, so
                    // their messages can only be used through HandleUnusedMessages.
                    log.Warning(StringResources.ActorWithoutClassDetected + lifeline.QualifiedName);
                }
            }

            // Check for unused messages
            List<IMessage> allMessagesI = modelStore.AllInstances<IMessage>().ToList();

            // Every message not used by any transactional function is reported, including the ones
            // HandleUnusedMessages filtered out.
            foreach (var msgI in allMessagesI)
            {
                Message msg = msgI as Message;

                // Unused messages checking.
                if (messagesUsedInTFs.Contains(msg) == false)
                {
                    log.Warning(StringResources.UnusedMessage + msg.QualifiedName);
                }
            }

            // Check for messages which are used for multiple Transactional Functions.
            foreach (var msg in messagesUsedInTFs)
            {
                // Each message is checked against the message list of every recorded transactional
                // function, and a warning is given when more than one contains it.
                int tfCounterForMessage = 0;
                foreach (TransactionalFunction tf in this.FPAResults.TransactionalFunctions)
                {
                    if (tf.TFMessagesList.Contains(msg))
                    {
                        tfCounterForMessage++;
                    }
                }

                if (tfCounterForMessage > 1)
                {
                    log.Warning(StringResources.MessageUsedInFewTFs + msg.QualifiedName);
                }
            }
        }
    }
}
