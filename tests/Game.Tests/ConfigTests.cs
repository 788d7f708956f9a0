/*
 * Clears some of Item's values, runs the three XML loaders by file name and checks the loaded
 * lists' counts, first entries and single values.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class ConfigTests : GameTest
    {
        [Fact]
        public void LoadersFillItemFromTheShippedXmlWhenTheConfigServerCannotBeReached()
        {
            // GameTest's constructor has already loaded these, so clearing them shows that this
            // call fills them again.
            Item.timerVerde = null;
            Item.levelIngredienteP = null;
            Item.nrSpot = 0;

            ItemLoadXMLTimer.Load("cookingTime");
            ItemLoadXMLStep.Load("stepIngredients");
            ItemLoadXMLMarketing.Load("marketingVars");

            // The timer lists have 38, 25 and 38 entries.
            Assert.Equal(new[] { 38, 25, 38 }, new[] { Item.timerVerde.Count, Item.timerRosu.Count, Item.timerVerdeMin.Count });
            Assert.Equal(new[] { 8, 5, 6, 13, 12, 11 }, new[] { Item.levelIngredienteB.Count, Item.levelIngredienteD.Count,
                Item.levelIngredienteS.Count, Item.levelIngredienteBD.Count, Item.levelIngredienteHD.Count, Item.levelIngredienteP.Count });
            // First entries and single values taken from the shipped files.
            Assert.Equal(8f, Item.timerVerde[0]);
            Assert.Equal(3, Item.levelIngredienteB[0]);
            Assert.Equal(300, Item.pretExtraTimp);
            Assert.Equal(240, Item.minGiftTeam);
            Assert.Equal("Sushi Bar", Item.numeNext);
            Assert.Equal(3, Item.nrSpot);
            AssertNoErrors();
        }
    }
}
