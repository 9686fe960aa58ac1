/*
 * Gathers the analysis's transactional and data functions, keeping each only once by Equals and
 * numbering the transactional ones in the order they are accepted. Both Add methods detect
 * duplicates with List.Contains, which uses the element types' Equals. A duplicate whose Type
 * differs from a stored equal entry is reported as a warning through the LogWriter passed to the
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;
using IoTEAM.Model.FPAModel.Enumerations;
using IoTEAM.Resources;
using Microsoft.VisualStudio.Uml.Classes;

namespace IoTEAM.Model.FPAModel.Classes
{
    public class FPAResults
    {

        private List<TransactionalFunction> transactionalFunctions = new List<TransactionalFunction>();
        /// <summary>
        /// Counts only the transactional functions that AddNewTransactionalFunction accepted, and
        /// it supplies the number placed in each new name.
        /// </summary>
        private int tfCount = 0;

        private List<DataFunction> dataFunctions = new List<DataFunction>();
        private LogWriter log;

        public List<TransactionalFunction> TransactionalFunctions { get { return transactionalFunctions; } }
        public int TFCount { get { return tfCount; } }

        public List<DataFunction> DataFunctions { get { return dataFunctions;} }

        public FPAResults(LogWriter log)
        {
            this.log = log;
        }

        /// <summary>
        /// Appends and returns true when no equal entry exists. Otherwise it returns false and
        /// writes one warning for each stored equal entry whose Type differs.
        /// </summary>
        public bool AddNewDataFunction(DataFunction df)
        {
            if (!DataFunctions.Contains(df))
            {
                DataFunctions.Add(df);
                return true;
            }
            else
            {
                foreach (DataFunction item in DataFunctions)
                {
                    if (item.Equals(df) && df.Type != item.Type)
                    {
                        string message = StringResources.DF + " " + df.Name + ": " + StringResources.AddDFAttempt + StringResources.CurrentType + df.Type + StringResources.DefinedType + item.Type;
                        log.Warning(message);
                    }
                }
                return false;
            }
        }

        public bool AddNewTransactionalFunction(TransactionalFunction tf)
        {
            if (!TransactionalFunctions.Contains(tf))
            {
                TransactionalFunctions.Add(tf);
                tfCount++;
                // Needs at least one message whose Interaction is a NamedElement; otherwise the
                // index or the cast throws after the function has already been added. For example,
                // the third accepted function gets the interaction's qualified name, then " :: ",
                // the TF label and 3.
                tf.Name = ((NamedElement)tf.TFMessagesList[0].Interaction).QualifiedName + " :: " + StringResources.TF + " " + tfCount;
                return true;
            }
            else
            {
                foreach (TransactionalFunction item in TransactionalFunctions)
                {
                    if (item.Equals(tf) && tf.Type != item.Type)
                    {
                        // Uses the stored item's name because the rejected tf was never named.
                        string message = StringResources.TF + " " + item.Name + ": " + StringResources.AddTFAttempt + StringResources.CurrentType + tf.Type + StringResources.DefinedType + item.Type;
                        log.Warning(message);
                    }
                }
                return false;
            }
        }

    }
}
