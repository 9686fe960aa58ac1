/*
 * Checks which lifelines of a sequence diagram the analysis turns into data functions, and how it
 * counts them. Each test builds a diagram with the Model helper, runs Analyse and reads
 * FPAResults.DataFunctions. The cases cover which attributes a data function counts and in what
 * order, and which lifelines are left out. They also cover whether a data function is an ILF or an
 * EIF, and its complexity and unadjusted function points.
 */
using IoTEAM.Model.FPAModel.Classes;
using IoTEAM.Model.FPAModel.Enumerations;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Interactions;
using System.Linq;
using Xunit;

namespace IoTEAM.Tests
{
    public class DataFunctionTests
    {
        [Fact]
        public void ALifelineWithAttributesCalledWithParametersByAnotherIsADataFunction()
        {
            Model model = new Model();
            Lifeline order = model.Object("order");
            Lifeline stock = model.Object("stock", "item", "quantity");
            // Order has no attributes and stock has two, so only stock becomes a data function.
            // Its DET count is its two attributes and its RET count is one.
            model.Call(order, stock, Model.Op("reserve", "item"));

            DataFunction dataFunction = model.Analyse().FPAResults.DataFunctions.Single();

            Assert.Equal("stock", dataFunction.Name);
            Assert.Equal(2, dataFunction.DETCount);
            Assert.Equal(1, dataFunction.RETCount);
        }

        [Fact]
        public void AClassCountsOwnInheritedRealizedAndNavigableAssociationAttributesOnce()
        {
            Class entity = Model.Type("Entity", "id", "created");
            Interface named = new Interface { Name = "INamed" };
            named.AddAttribute("name");
            named.AddAttribute("id");
            Class stock = Model.Type("Stock", "id", "quantity");
            stock.Generals.Add(entity);
            stock.InterfaceRealizations.Add(new InterfaceRealization { Contract = named });
            stock.AssociationEnds.Add(new MemberEnd { Name = "warehouse", IsNavigableOwned = true });
            stock.AssociationEnds.Add(new MemberEnd { Name = "supplier", IsNavigableOwned = false });
            stock.AssociationEnds.Add(new Property { Name = "owner" });
            Model model = new Model();
            model.Call(model.Object("order"), model.Interaction.AddLifeline("stock", stock), Model.Op("reserve", "item"));

            DataFunction dataFunction = model.Analyse().FPAResults.DataFunctions.Single();

            // Stock's own id and quantity come first, then the navigable association end
            // warehouse. Supplier is not navigable and owner is a plain property, so both are left
            // out. Name from the realized interface and created from the general class follow, and
            // the second id from each is dropped.
            Assert.Equal(new[] { "id", "quantity", "warehouse", "name", "created" }, dataFunction.Attributes.Select(a => a.Name));
        }

        [Fact]
        public void AnInterfaceCountsItsOwnInheritedAndNavigableAssociationAttributes()
        {
            Interface identified = new Interface { Name = "IIdentified" };
            identified.AddAttribute("id");
            Interface stock = new Interface { Name = "IStock" };
            stock.AddAttribute("quantity");
            stock.Generals.Add(identified);
            stock.AssociationEnds.Add(new MemberEnd { Name = "warehouse", IsNavigableOwned = true });
            Model model = new Model();
            model.Call(model.Object("order"), model.Interaction.AddLifeline("stock", stock), Model.Op("reserve", "item"));

            DataFunction dataFunction = model.Analyse().FPAResults.DataFunctions.Single();

            // For an interface the order is its own attribute, then the navigable association end,
            // then the inherited id.
            Assert.Equal(new[] { "quantity", "warehouse", "id" }, dataFunction.Attributes.Select(a => a.Name));
        }

        [Fact]
        public void NoDataFunctionWithoutAttributesParametersOrAnotherObject()
        {
            Model model = new Model();
            Lifeline user = model.Actor();
            Lifeline order = model.Object("order", "number");
            Lifeline audit = model.Object("audit", "entry");
            Lifeline empty = model.Object("empty");
            Lifeline anonymous = model.Interaction.AddLifeline("anonymous", null);
            model.Call(user, order, Model.Op("save", "number"));
            model.Call(order, audit, Model.Op("ping"));
            model.Call(audit, empty, Model.Op("log", "entry"));
            model.Call(anonymous, order, Model.Op("touch", "number"));

            // Only audit qualifies. User is an actor, ping carries no parameters, empty has no
            // attributes, and the untyped anonymous lifeline does not make order one. Audit has an
            // attribute and is an end of log(entry) between two typed objects.
            Assert.Equal(new[] { "audit" }, model.Analyse().FPAResults.DataFunctions.Select(d => d.Name));
        }

        [Fact]
        public void ADataFunctionIsAnIlfWhenAnEiReferencesItElseAnEif()
        {
            Model model = Model.Ordering();
            Lifeline user = model.Interaction.AddLifeline("viewer", new Class { Name = "viewer" }, true);
            Lifeline catalog = model.Object("catalog", "title");
            model.Reply(model.Call(user, catalog, Model.Op("find").With("title", ParameterDirectionKind.Return)));
            model.Call(catalog, model.Object("index"), Model.Op("lookup", "title"));

            var types = model.Analyse().FPAResults.DataFunctions.ToDictionary(d => d.Name, d => d.Type);

            // Order is an ILF because the actor's save, an EI, reaches it. The viewer reaches
            // catalog only through find, which returns title and is answered, so catalog stays an
            // EIF.
            Assert.Equal(DFType.ILF, types["order"]);
            Assert.Equal(DFType.EIF, types["catalog"]);
        }

        [Theory]
        [InlineData(50, true, FPAComplexity.Low, 7)]
        [InlineData(51, true, FPAComplexity.Average, 10)]
        [InlineData(50, false, FPAComplexity.Low, 5)]
        [InlineData(51, false, FPAComplexity.Average, 7)]
        public void ComplexityAndUfpFollowTheDataFunctionTables(int attributes, bool referencedByAnEi, FPAComplexity complexity, int ufp)
        {
            Model model = new Model();
            Lifeline store = model.Object("store", Model.Names(attributes));
            model.Call(model.Object("client"), store, Model.Op("put", "p1"));
            // The actor's save on store adds an EI that references it, which turns the EIF into an
            // ILF. With 50 attributes both are Low, at 7 points as an ILF and 5 as an EIF; at 51
            // both become Average, at 10 and 7.
            if (referencedByAnEi)
            {
                model.Call(model.Actor(), store, Model.Op("save", "p1"));
            }

            DataFunction dataFunction = model.Analyse().FPAResults.DataFunctions.Single();

            Assert.Equal(complexity, dataFunction.Complexity);
            Assert.Equal(ufp, dataFunction.UFPCount);
        }
    }
}
