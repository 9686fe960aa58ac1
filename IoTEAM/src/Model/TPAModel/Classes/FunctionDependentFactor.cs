using IoTEAM.Model.FPAModel.Classes;
using IoTEAM.Model.TPAModel.Enumerations;
using System.Collections.Generic;

namespace IoTEAM.Model.TPAModel.Classes
{
    /// <summary>
    /// Trida, reprezentujici funkcni faktory
    /// </summary>
    public class FunctionDependentFactor
    {
        /// <summary>
        /// Nastaveni vyznamnosti uzivatele
        /// </summary>
        public UserImportance UserImportance
        {
            get
            {
                return userImportance;
            }
            set
            {
                userImportance = value;
            }
        }

        /// <summary>
        /// Nastaveni intenzity uzivatele
        /// </summary>
        public UsageIntensity UsageIntensity
        {
            get
            {
                return usageIntensity;
            }
            set
            {
                usageIntensity = value;
            }
        }

        /// <summary>
        /// Nastaveni slozitosti
        /// </summary>
        public Complexity Complexity
        {
            get
            {
                return complexity;
            }
            set
            {
                complexity = value;
            }
        }

        /// <summary>
        /// Nastaveni implementace
        /// </summary>
        public Interfacing Interfacing
        {
            // Derived on every read from the ILF flags and cannot be set. Only ILFs flagged as
            // modified count. For each one, every other transactional function that references it
            // adds one to countOfOperations, so a function sharing two such ILFs adds two.
            get
            {
                int count = 0, countOfOperations = 0;
                foreach (KeyValuePair<DataFunction, bool> map in ILFsModifiedByFunctionDictionary)
                {
                    // The type is checked again here because a data function's type comes from its
                    // current references and may have changed since the dictionary was built.
                    if (map.Key.Type == FPAModel.Enumerations.DFType.ILF)
                    {
                        if (map.Value == true)
                        {
                            count++;
                            foreach (TransactionalFunction op in map.Key.ReferencedTFList)
                            {
                                // The factor's own operation is left out of the count.
                                if (!op.Equals(Operation))
                                {
                                    countOfOperations++;
                                }
                            }
                        }
                    }
                }
                // Example: one modified ILF shared with three other functions gives count 1 and
                // countOfOperations 3, so Low. The same ILF shared with seven gives Normal. No
                // other function counts as one.
                if (count == 0 || (count == 1 && countOfOperations <= 5) || (count >= 2 && count <= 5 && countOfOperations <= 1))
                {
                    return Interfacing.Low;
                }
                else if ((count == 1 && countOfOperations > 5) || (count >= 2 && count <= 5 && countOfOperations >= 2 && countOfOperations <= 5) || (count > 5 && countOfOperations <= 1))
                {
                    return Interfacing.Normal;
                }
                else return Interfacing.High;
            }
        }

        /// <summary>
        /// Nastaveni stejnorodosti
        /// </summary>
        public Uniformity Uniformity
        {
            get
            {
                return uniformity;
            }
            set
            {
                uniformity = value;
            }
        }

        /// <summary>
        /// Vrati pocet rozsirenych funkcnich bodu
        /// </summary>
        public int ExtendedFPCount
        {
            get
            {
                // Computed on first read and cached once positive, so later changes to the
                // operation's FTRs or their UFP are not reflected. A zero result is recomputed on
                // every read.
                if (extendedFPCount > 0)
                {
                    return extendedFPCount;
                }
                else
                {
                    extendedFPCount = Operation.UFPCount;
                    foreach (DataFunction ftr in Operation.FTRList)
                    {
                        // External files always add their UFP. Internal files add theirs only when
                        // the operation is an EI. Example: operation UFP 4 with one EIF of 5 and
                        // one ILF of 7 gives 16 for an EI and 9 otherwise.
                        if (ftr.Type == FPAModel.Enumerations.DFType.EIF || (ftr.Type == FPAModel.Enumerations.DFType.ILF && Operation.Type == FPAModel.Enumerations.TFType.EI))
                        {
                            extendedFPCount += ftr.UFPCount;
                        }
                    }
                    return extendedFPCount;
                }
            }
        }

        /// <summary>
        /// Reference na transackni funkci
        /// </summary>
        public TransactionalFunction Operation
        {
            get
            {
                return operation;
            }
        }

        /// <summary>
        /// Seznam informaci, zda je ILF modifikovan transakcni funkci
        /// </summary>
        public Dictionary<DataFunction, bool> ILFsModifiedByFunctionDictionary
        {
            get
            {
                return ilfsModifiedByFunctionDictionary;
            }
        }

        /// <summary>
        /// Vyznamnost uzivatele
        /// </summary>
        UserImportance userImportance = UserImportance.Normal;

        /// <summary>
        /// Intenzita uzivatele
        /// </summary>
        UsageIntensity usageIntensity = UsageIntensity.ManyTimesADay;

        /// <summary>
        /// Slozitost
        /// </summary>
        Complexity complexity = Complexity.From6To11Conditions;

        /// <summary>
        /// Stejnorodost
        /// </summary>
        Uniformity uniformity = Uniformity.NonSimilarToAnother;

        /// <summary>
        /// Pocet rozsirenych funkcnich bodu
        /// </summary>
        private int extendedFPCount = 0;

        /// <summary>
        /// Reference na transackni funkci
        /// </summary>
        private TransactionalFunction operation;

        /// <summary>
        /// Seznam informaci, zda je ILF modifikovan transakcni funkci
        /// </summary>
        private Dictionary<DataFunction, bool> ilfsModifiedByFunctionDictionary;


        /// <summary>
        /// Vytvori novou instanci tridy FunctionDependentFactor
        /// </summary>
        /// 
        /// <param name="tf">Transakcni funkce, ke ktere se faktor vztahuje</param>
        public FunctionDependentFactor(TransactionalFunction tf)
        {
            // The operation must not be null, because its FTRs are read right away.
            operation = tf;
            ilfsModifiedByFunctionDictionary = new Dictionary<DataFunction, bool>();
            foreach (DataFunction ftr in Operation.FTRList)
            {
                if (ftr.Type == FPAModel.Enumerations.DFType.ILF)
                {
                    bool ilfIsModifiedByFunction = false;
                    // ILFs start as modified only for EI and EO operations. The flags can be
                    // changed later through the dictionary.
                    if (Operation.Type == FPAModel.Enumerations.TFType.EI
                        || Operation.Type == FPAModel.Enumerations.TFType.EO)
                    {
                        ilfIsModifiedByFunction = true;
                    }
                    // Add throws ArgumentException if the same data function instance appears
                    // twice in the FTR list.
                    ilfsModifiedByFunctionDictionary.Add(ftr, ilfIsModifiedByFunction);
                }
            }
        }

        /// <summary>
        /// Vrati soucet vsech nominalnich hodnot pro funkcni faktory
        /// </summary>
        private static int SumOfNominalValues
        {
            get
            {
                // This is the sum of the Normal-level values of the four rated factors (6 + 4 + 4
                // + 6). All-Normal ratings on a non-similar function therefore give a factor of
                // exactly 1.0.
                return 4 * 5;
            }
        }

        /// <summary>
        /// Spocita funkcni faktor
        /// </summary>
        /// 
        /// <returns>Vraci vypocitany funkcni faktor</returns>
        public double CountFactorValue()
        {
            // Multiplying by the double uniformity value makes the division floating-point.
            // Example with the defaults and Low interfacing: (6 + 4 + 2 + 6) * 1.0 / 20 = 0.9.
            // Marking the function similar gives 0.54.
            return ((GetUserImportanceValue() + GetUsageIntensityValue() + GetInterfacingValue() + GetComplexityValue()) * GetUniformityValue()) / SumOfNominalValues;
        }

        /// <summary>
        /// Vrati hodnotu vyznamnosti uzivatele
        /// </summary>
        /// 
        /// <returns>Vraci hodnotu vyznamnosti uzivatele</returns>
        private int GetUserImportanceValue()
        {
            switch (UserImportance)
            {
                case UserImportance.Low: return 3;
                case UserImportance.Normal: return 6;
                // The default covers the highest level and any other enum value.
                default: return 12;
            }
        }

        /// <summary>
        /// Vrati hodnotu intenzity uzivatele
        /// </summary>
        /// 
        /// <returns>Vraci hodnotu intenzity uzivatele</returns>
        private int GetUsageIntensityValue()
        {
            switch (UsageIntensity)
            {
                case UsageIntensity.FewTimesADay: return 2;
                case UsageIntensity.ManyTimesADay: return 4;
                default: return 8;
            }
        }

        /// <summary>
        /// Vrati hodnotu implementace
        /// </summary>
        /// 
        /// <returns>Vraci hodnotu implementace</returns>
        private int GetInterfacingValue()
        {
            switch (Interfacing)
            {
                case Interfacing.Low: return 2;
                case Interfacing.Normal: return 4;
                default: return 8;
            }
        }

        /// <summary>
        /// Vrati hodnotu slozitosti
        /// </summary>
        /// 
        /// <returns>Vraci hodnotu slozitosti</returns>
        private int GetComplexityValue()
        {
            switch (Complexity)
            {
                case Complexity.LessThan6Condistions: return 3;
                case Complexity.From6To11Conditions: return 6;
                default: return 12;
            }
        }

        /// <summary>
        /// Vrati hodnotu stejnorodosti
        /// </summary>
        /// 
        /// <returns>Vraci hodnotu stejnorodosti</returns>
        private double GetUniformityValue()
        {
            if (Uniformity == Uniformity.SimilarToAnother)
            {
                // A function similar to another one costs 60 percent of the points.
                return 0.6;
            }
            else
            {
                return 1.0;
            }
        }

        /// <summary>
        /// Spocita celkovy pocet testovacich bodu
        /// </summary>
        /// 
        /// <param name="Qd">Zavisly kvalitativni faktor</param>
        /// <returns>Vraci celkovy pocet testovacich bodu</returns>
        public double CountDynamicTestPoints(QualityDependentFactor Qd)
        {
            // Qd must not be null. Example: 16 extended points, factor 0.9 and quality factor 1.06
            // give about 15.26 test points.
            return ExtendedFPCount * CountFactorValue() * Qd.CountFactorValue();
        }
    }
}
