using System;
using NorraLio.Popup;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Energy over time: EnergyManager on TimerManager's clock, refilled on resume through InterruptHandler or with diamonds on the mission-selection screen.</summary>
    public class EnergyTests : MenuScene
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

            // Energy saved ten minutes ahead of the clock is neither added to nor taken from.
            energy.decrementEnenrgy(5);
            SavedData.StoreData(SavedData.INT_PREF.PREF_ENERGY_TIMESTAMP, TimerManager.Instance.getCurrentTimestamp() + 600);
            energy.setAccummulatedEnergy();
            Assert.Equal(5, energy.CurrentEnergy);
        }

        /// <summary>EnergyManager on TimerManager's clock with its refill timer started, as the main menu starts it.</summary>
        static EnergyManager Started()
        {
            Add<TimerManager>();
            EnergyManager energy = Add<EnergyManager>();
            Engine.Frame();
            energy.startEnergyTimer();
            return energy;
        }

        /// <summary>No step comes in the 299 s after now, and one comes by the 300 s interval.</summary>
        static void OneStepAfterAnInterval(EnergyManager energy)
        {
            int now = energy.CurrentEnergy;
            Engine.Advance(299);
            Assert.Equal(now, energy.CurrentEnergy);
            Engine.Advance(3);
            Assert.Equal(now + 1, energy.CurrentEnergy);
        }

        [Fact]
        public void EnergyRunOutASecondTimeComesBackAfterTheCountdownAgain()
        {
            EnergyManager energy = Started();
            for (int i = 0; i < 2; i++)
            {
                energy.decrementEnenrgy(energy.CurrentEnergy);
                OneStepAfterAnInterval(energy);
            }
        }

        [Fact]
        public void AStepComesOneIntervalAfterTheTimerStarts()
        {
            EnergyManager energy = Started();
            energy.decrementEnenrgy(5);
            // Started at a Unix time that a float holds only to the nearest 128 s.
            energy.referenceTimeStamp = energy.referenceTimeStamp1 = 1700000001;
            OneStepAfterAnInterval(energy);
        }

        [Fact]
        public void ADiamondRefillOnTheMissionScreenSavesTheDiamondsSpent()
        {
            Managers();
            Add<AchievementHandler>();
            Add<EnergyManager>();
            Popups();
            Engine.Frame();
            UIMissionSelection screen = Add<UIMissionSelection>();
            CurrencyManager.Instance.incrementPremiumCurrency(7);

            // The refill price, as the action button sets it before showing the popup.
            Set(screen, "mDimond", 5);
            PopupManager.Instance.ShowPopup("PfEnergyPopup", screen.ResultEnergyPopup).PopupAction(1);
            Assert.Equal(2, SaveDBManager.Instance.saveDBRef.premiumCurrency);
        }
    }
}
