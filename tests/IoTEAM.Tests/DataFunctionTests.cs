using IoTEAM.Model.FPAModel.Classes;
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
            model.Call(order, stock, Model.Op("reserve", "item"));

            DataFunction dataFunction = model.Analyse().FPAResults.DataFunctions.Single();

            Assert.Equal("stock", dataFunction.Name);
        }
    }
}
