using System;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Energy over time: EnergyManager on TimerManager's clock, refilled on resume through InterruptHandler.</summary>
    public class EnergyTests : Scene
    {
        [Fact]
        public void SpentEnergyComesBackOneStepPerIntervalAwayUpToTheMaximum()
        {
            Add<TimerManager>();
            Add<InterruptHandler>();
            EnergyManager energy = Add<EnergyManager>();
            Engine.Frame();
            Assert.Equal(10, energy.CurrentEnergy);

            energy.decrementEnenrgy(5);
            Assert.Equal(5, energy.CurrentEnergy);

            // Back after 600 s away: two 300 s steps.
            SavedData.StoreData(SavedData.INT_PREF.PREF_ENERGY_TIMESTAMP, TimerManager.Instance.getCurrentTimestamp() - 600);
            Engine.Pause(true);
            Engine.Pause(false);
            Assert.Equal(7, energy.CurrentEnergy);

            SavedData.StoreData(SavedData.INT_PREF.PREF_ENERGY_TIMESTAMP, TimerManager.Instance.getCurrentTimestamp() - 6000);
            energy.setAccummulatedEnergy();
            Assert.Equal(10, energy.CurrentEnergy);
        }

        [Fact]
        public void AClockSetBackSinceTheLastLaunchDelaysTheNextRefillByAsMuch()
        {
            // The last launch was seen two minutes ahead of the clock now.
            SavedData.StoreData(SavedData.INT_PREF.PREF_LAUNCH_TIMESTAMP, (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 120);
            Add<TimerManager>();
            EnergyManager energy = Add<EnergyManager>();
            Engine.Frame();

            energy.startEnergyTimer();
            Assert.InRange(energy.referenceTimeStamp1 - energy.referenceTimeStamp, 119, 121);
        }
    }
}
