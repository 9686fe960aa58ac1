using IoTEAM.Model.FPAModel.Enumerations;
using IoTEAM.Resources;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Interactions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IoTEAM.Model.FPAModel.Classes
{
    /// <summary>
    /// Trida, ktera popisuje interni nebo externi datovou funkci
    /// </summary>
    public class DataFunction
    {
        /// <summary>
        /// Popisuje typ DF
        /// </summary>
        public DFType Type
        {
            get
            {
                // Derived on each read. Any referencing EI makes this an ILF; otherwise it is an
                // EIF, including when nothing references it yet. Adding an EI reference later
                // changes the type.
                foreach (TransactionalFunction tf in ReferencedTFList)
                {
                    if (tf.Type == TFType.EI)
                    {
                        type = DFType.ILF;
                        return type;
                    }
                }
                type = DFType.EIF;
                return type;
            }
        }

        /// <summary>
        /// Atribut DF, ktery udava pocet DET
        /// </summary>
        public int DETCount
        {
            get
            {
                // A null or empty attribute list throws ArgumentOutOfRangeException, so Complexity
                // and UFPCount also throw until at least one attribute is set.
                if (Attributes != null)
                {
                    int count = Attributes.Count();
                    if (count < 1)
                    {
                        throw new ArgumentOutOfRangeException("value", StringResources.DETMinValue);
                    }
                    else return count;
                }
                else throw new ArgumentOutOfRangeException("value", StringResources.DETMinValue);
            }
        }
    
        /// <summary>
        /// Atribut DF, ktery udava pocet RET
        /// </summary>
        public int RETCount
        {
            get
            {
                // No member of this class changes retCount, so it is always 1. Complexity is then
                // Low for 1 to 50 attributes and Average above that.
                return retCount;
            }           
        }

        /// <summary>
        /// Seznam DET atributu
        /// </summary>
        public List<IProperty> Attributes
        {
            get
            {
                return attributes;
            }

            set
            {
                attributes = value;
            }
        }

        /// <summary>
        /// Seznam referencí na TF, v kterych je DF pouzit
        /// </summary>
        public List<TransactionalFunction> ReferencedTFList
        {
            get
            {
                return referencedTFList;
            }
        }

        /// <summary>
        /// Vrati pocet UFP bodu podle typu a slozitosti DF
        /// </summary>
        public int UFPCount
        {
            get
            {
                // Cached once computed. The type and complexity found at the first read are kept
                // even if references or attributes change later.
                if (UFP != 0)
                {
                    return UFP;
                }
                else
                {
                    // Example: an ILF of Average complexity scores 10, while the same data as an
                    // EIF scores 7.
                    FPAComplexity result = Complexity;
                    if (Type == DFType.ILF)
                    {
                        switch (result)
                        {
                            case FPAComplexity.Low: UFP = 7; return UFP;
                            case FPAComplexity.Average: UFP = 10; return UFP;
                            default: UFP = 15; return UFP;
                        }
                    }
                    else
                    {
                        switch (result)
                        {
                            case FPAComplexity.Low: UFP = 5; return UFP;
                            case FPAComplexity.Average: UFP = 7; return UFP;
                            default: UFP = 10; return UFP;
                        }
                    }

                }
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Reference na UML tridu
        /// </summary>
        public IClassifier DFClassifier
        {
            get
            {
                return dfClassifier;
            }

            set
            {
                dfClassifier = value;
            }
        }

        /// <summary>
        /// Nazev datove funkce
        /// </summary>
        string name;

        /// <summary>
        /// DF typ, reprezentuje ILF nebo EIF
        /// </summary>
        private DFType type = DFType.NotDeterminedYet;

        /// <summary>
        /// Pocet RET atributu
        /// </summary>
        private int retCount = 1;

        /// <summary>
        /// Seznam DET atributu
        /// </summary>
        private List<IProperty> attributes;

        /// <summary>
        /// Seznam referencí na TF, v kterych je DF pouzit
        /// </summary>
        private List<TransactionalFunction> referencedTFList = new List<TransactionalFunction>();

        // Reference na UML tridu
        private IClassifier dfClassifier;

        /// <summary>
        /// Pocet UFP bodu podle typu a slozitosti DF
        /// </summary>
        private int UFP = 0;

        /// <summary>
        /// Obsahuje slozitost
        /// </summary>
        FPAComplexity complexity = FPAComplexity.NotDeterminedYet;

        /// <summary>
        /// Vrati slozitost datove funkce. Pokud neni urcena, tak ji vypocita.
        /// </summary>
        public FPAComplexity Complexity
        {
            get
            {
                // Cached after the first computation, so attributes added later do not change it.
                if (complexity != FPAComplexity.NotDeterminedYet)
                {
                    return complexity;
                }
                else
                {
                    // Example: 1 RET with 30 DETs is Low, 3 RETs with 25 DETs is Average, and 3
                    // RETs with 60 DETs is High.
                    if ((RETCount == 1 && DETCount >= 1 && DETCount <= 50)
                        || (RETCount >= 2 && RETCount <= 5 && DETCount >= 1 && DETCount <= 19))
                    {
                        complexity = FPAComplexity.Low;
                    }
                    else if ((RETCount == 1 && DETCount > 50) ||
                        (RETCount >= 2 && RETCount <= 5 && DETCount >= 20 && DETCount <= 50)
                        || (RETCount > 5 && DETCount >= 1 && DETCount <= 19))
                    {
                        complexity = FPAComplexity.Average;
                    }
                    else
                    {
                        complexity = FPAComplexity.High;
                    }
                    return complexity;
                }
            }
        }

        /// <summary>
        /// Prida do seznamu novou referenci na transakci
        /// </summary>
        /// <remarks>Transackni funkce nesmi byt v seznamu jiz obsazena</remarks>
        /// <param name="tf">Detekovana transakcni funkce</param>
        public void AddNewTransactionalFunction(TransactionalFunction tf)
        {
            // A function already in the list, by its Equals, is not added again, so repeated
            // detections do not inflate the type or interfacing counts.
            if(!ReferencedTFList.Contains(tf))
            {
                ReferencedTFList.Add(tf);
            }
        }


        public override bool Equals(object obj)
        {
            // Only an object of exactly this type can be equal; subclasses never are.
            if (obj == null || obj.GetType() != typeof(DataFunction))
            {
                return false;
            }
            else
            {
                DataFunction other = obj as DataFunction;
                // Equal when the names match and both refer to the same classifier instance.
                return this.Name == other.Name && this.DFClassifier == other.DFClassifier;
            }
        }

        public override int GetHashCode()
        {
            // Built from what Equals compares, so equal data functions share a hash.
            return (Name == null ? 0 : Name.GetHashCode()) ^ (DFClassifier == null ? 0 : DFClassifier.GetHashCode());
        }

        public bool CoversLifeline(Lifeline lifeline)
        {
            // A null lifeline never matches. A lifeline whose UML type is not a classifier matches
            // only a data function with the same name and no classifier.
            return lifeline != null && this.Name == lifeline.InstanceName && this.DFClassifier == lifeline.GetUmlType() as IClassifier;
        }
    }
}
