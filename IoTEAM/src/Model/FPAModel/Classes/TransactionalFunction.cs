/*
 * Models one transactional function through its messages, the data functions it references, its
 * DET count and its type, and from these it rates complexity and a point value. Complexity is
 * computed from Type, FTRCount and DETCount on first read and then cached. UFPCount reads
 * Complexity and caches its own result, so read both only after the inputs are final. Equals
 * counts two functions as the same when their messages call the same operations in the same order
 * and their referenced data functions match, and FPAResults relies on this to reject duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IoTEAM.Model.FPAModel.Enumerations;
using IoTEAM.Resources;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Interactions;

namespace IoTEAM.Model.FPAModel.Classes
{
    public class TransactionalFunction
    {
        private TFType type = TFType.NotDeterminedYet;
        private string name;
        /// <summary>
        /// Stays 0 until set, and the setter rejects anything below 1. A count left at 0 matches no
        /// Low or Average range, so Complexity falls through to High.
        /// </summary>
        private int detCount;

        private List<DataFunction> ftrList = new List<DataFunction>();

        /// <summary>
        /// Zero means not yet computed. UFPCount fills it on the first read and never recomputes
        /// it.
        /// </summary>
        private int UFP = 0;

        FPAComplexity complexity = FPAComplexity.NotDeterminedYet;

        public string Name { get { return name; } set { name = value; } }

        public int DETCount
        {
            get { return detCount; }
            set
            {
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value", StringResources.DETMinValue);
                }

                detCount = value;
            }
        }
        public int FTRCount
        {
            get {
                if (FTRList != null)
                {
                    return FTRList.Count();
                }
                return 0;
            }
        }
        public TFType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Equals and FPAResults read this list without checking for null, so it must be set before
        /// the function is compared or added.
        /// </summary>
        public List<Message> TFMessagesList { get; set; }

        public List<DataFunction> FTRList { get { return ftrList; } }

        /// <summary>
        /// EO uses 4, 5 or 7 for Low, Average or High. Every other Type, including
        /// NotDeterminedYet, uses 3, 4 or 6. For example, an EI rated Average yields 4.
        /// </summary>
        public int UFPCount
        {
            get
            {

                if (this.UFP != 0)
                {
                    return this.UFP;
                }

                FPAComplexity complexity = this.Complexity;
                if (this.Type == TFType.EO)
                {
                    switch (complexity)
                    {
                        case FPAComplexity.Low:
                            this.UFP = 4;
                            return this.UFP;
                        case FPAComplexity.Average:
                            this.UFP = 5;
                            return this.UFP;
                        default:
                            this.UFP = 7;
                            return this.UFP;
                    }
                }

                switch (complexity)
                {
                    case FPAComplexity.Low:
                        this.UFP = 3;
                        return this.UFP;
                    case FPAComplexity.Average:
                        this.UFP = 4;
                        return this.UFP;
                    default:
                        this.UFP = 6;
                        return this.UFP;
                }
            }
        }        

        /// <summary>
        /// Computed once and then cached, so later changes to DETCount, FTRList or Type do not
        /// alter it. EI splits the FTR count into up to 1, exactly 2 and more than 2. All other
        /// types use up to 1, 2 to 3 and more than 3, with wider DET bands.
        /// </summary>
        public FPAComplexity Complexity
        {
            get
            {
                if (complexity != FPAComplexity.NotDeterminedYet)
                {
                    return complexity;
                }

                if (type == TFType.EI)
                {
                    // For example, FTRCount 2 with DETCount 4 is Low, but DETCount 5 moves it to
                    // Average.
                    if (this.FTRCount <= 1 && this.DETCount >= 1 && this.DETCount <= 15 ||
                        this.FTRCount == 2 && this.DETCount >= 1 && this.DETCount <= 4)
                    {
                        complexity = FPAComplexity.Low;
                    }
                    else if (this.FTRCount <= 1 && this.DETCount > 15 ||
                        this.FTRCount == 2 && this.DETCount >= 5 && this.DETCount <= 15 ||
                        this.FTRCount > 2 && this.DETCount >= 1 && this.DETCount <= 4)
                    {
                        complexity = FPAComplexity.Average;
                    }
                    else
                    {
                        complexity = FPAComplexity.High;
                    }

                }
                else // EO ili EQ
                {
                    if (this.FTRCount <= 1 && this.DETCount >= 1 && this.DETCount <= 19 ||
                        this.FTRCount >= 2 && this.FTRCount <= 3 && this.DETCount >= 1 && this.DETCount <= 5)
                    {
                        complexity = FPAComplexity.Low;
                    }
                    else if (this.FTRCount <= 1 && this.DETCount > 19 ||
                        this.FTRCount >= 2 && this.FTRCount <= 3 && this.DETCount >= 6 && this.DETCount <= 19 ||
                        this.FTRCount > 3 && this.DETCount >= 1 && this.DETCount <= 5)
                    {
                        // For example, an EO with 4 data functions and 3 DETs reaches this point
                        // through the last clause, and UFPCount then gives 5.
                        complexity = FPAComplexity.Average;
                    }
                    else
                    {
                        complexity = FPAComplexity.High;
                    }
                }

                return complexity;
            }
        }

        /// <summary>
        /// Skips a data function that is already present by Equals, so FTRCount counts only
        /// distinct references.
        /// </summary>
        public void AddNewDataFunction(DataFunction df)
        {
            if (!FTRList.Contains(df))
            {
                FTRList.Add(df);
            }
        }

        /// <summary>
        /// Only exact TransactionalFunction instances can be equal. Name, Type and DETCount are not
        /// compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != typeof(TransactionalFunction))
            {
                return false;
            }

            TransactionalFunction tf = obj as TransactionalFunction;

            int countMessages = TFMessagesList.Count();
            int countTfMessages = tf.TFMessagesList.Count();

            if (countMessages != countTfMessages)
            {
                return false;
            }

            for (int i = 0; i < countMessages; i++)
            {
                // Messages must match position by position on the very same operation object, so
                // reordering the messages makes the functions unequal.
                if (!ReferenceEquals(TFMessagesList[i].GetOperation(), tf.TFMessagesList[i].GetOperation()))
                {
                    return false;
                }
            }

            // Two one-way Except checks compare the lists as sets, so order and duplicates do not
            // matter.
            IEnumerable<DataFunction> result = FTRList.Except(tf.FTRList);
            if (result.Count() > 0)
            {
                return false;
            }

            result = tf.FTRList.Except(FTRList);
            if (result.Count() > 0)
            {
                return false;
            }
            
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }
}
