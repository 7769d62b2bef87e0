using System;
using UnityEngine;
using Xunit;

namespace Tests {
    public class LivesTests : GameTest {
        [Fact]
        public void SpentLifeComesBackAfterItsReloadTimeAndIsSaved() {
            PlayerPrefs.SetInt("Fuel", 3);
            PlayerPrefs.SetInt("MAX_FUEL", 5);
            PlayerPrefs.SetString("FuelReloadTimes", (DateTime.Now.AddSeconds(-1).Ticks) + "," + DateTime.Now.AddMinutes(14).Ticks);
            Load(Example.Scenes.Menu);
            Assert.Equal(4, TestTime.instence.Fuel);
            Assert.Equal(4, PlayerPrefs.GetInt("Fuel"));
            Assert.InRange(TestTime.instence.NextFuelLevel.TotalMinutes, 13.9, 14.1);
        }
    }
}
