/*
 * Defines fixed, named option sets for a build setup: target platforms with the stores each one
 * offers, build types, and choices for ads, payment and game-service mediation. Each class is
 * sealed and serializable and has a private constructor, so code gets its values only from the
 * static instances and their AllPlatforms or AllTypes arrays, while Unity serializes the private
 * backing fields. Apart from platforms, each option carries a define symbol, which its setter
 * builds by putting the class prefix in front of the given text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyvoTro.BuildPipeline
{
    [Serializable]
    public sealed class BuildPlatform
    {
        [SerializeField]
        private string _Name;
        [SerializeField]
        private List<BuildStore> _Stores;

        /// <summary>
        /// The Stores list is a mutable List shared by every reader of this static instance, so
        /// adding or removing stores through Stores changes it for all callers.
        /// </summary>
        public static readonly BuildPlatform iOS = new BuildPlatform
        {
            Name = "Apple iOS",
            Stores = new List<BuildStore> { BuildStore.AppStore }
        };

        public static readonly BuildPlatform Android = new BuildPlatform
        {
            Name = "Google Android",
            Stores = new List<BuildStore>
            {
                BuildStore.PlayStore,
                BuildStore.Amazon,
                BuildStore.Opera,
                BuildStore.AppBazaar,
                BuildStore.Syska,
                BuildStore.AmazonStore,
                BuildStore.TelenorPakistan,
                BuildStore.MobanGo,
                BuildStore.SlideMe,
                BuildStore.AppsDaily,
                BuildStore.SpeedFetch,
                BuildStore.Disney,
                BuildStore.NineGames,
                BuildStore.Vodafone,
                BuildStore.GetJar,
                BuildStore.Cygnus,
                BuildStore.OpenMobile,
                BuildStore.OperatorBilling,
                BuildStore.Unknown
            }
        };

        public static readonly BuildPlatform WinRT = new BuildPlatform
        {
            Name = "Windows RT",
            Stores = new List<BuildStore> { BuildStore.WinStore, BuildStore.WinPhone8 }
        };

        public static readonly BuildPlatform Unknown = new BuildPlatform
        {
            Name = "Unknown",
            Stores = new List<BuildStore> { BuildStore.Unknown }
        };

        /// <summary>
        /// Static fields initialize in declaration order, so this array must stay below the four
        /// instances it lists; if it were moved above them, it would hold nulls.
        /// </summary>
        public static readonly BuildPlatform[] AllPlatforms = { iOS, Android, WinRT, Unknown };

        private BuildPlatform()
        {
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public List<BuildStore> Stores
        {
            get { return _Stores; }
            set { _Stores = value; }
        }
    }

    [Serializable]
    public sealed class BuildType
    {
        /// <summary>
        /// This is declared before the instances below because their initializers run the
        /// DefineSymbol setter, which reads this prefix. If it were initialized later, it would
        /// still be null at that point, and null + "FREE" would give just "FREE".
        /// </summary>
        public static readonly string DefinePrefix = "TYPE_";

        [SerializeField]
        private string _Name;
        [SerializeField]
        private string _Description;
        [SerializeField]
        private string _DefineSymbol;

        public static readonly BuildType Free = new BuildType { Name = "Free", Description = "ADS & NO IAP ", DefineSymbol = "FREE" };
        public static readonly BuildType Fremium = new BuildType { Name = "Fremium", Description = "ADS & IAP", DefineSymbol = "FREMIUM" };
        public static readonly BuildType Paid = new BuildType { Name = "Paid", Description = "NO ADS & NO IAP", DefineSymbol = "PAID" };
        public static readonly BuildType Premium = new BuildType { Name = "Premium", Description = "IAP & NO ADS", DefineSymbol = "PREMIUM" };
        public static readonly BuildType Trial = new BuildType { Name = "Trial", Description = "With limited content only", DefineSymbol = "TRIAL" };
        public static readonly BuildType TrialWithFull = new BuildType { Name = "Trial with Full", Description = "Convertible to full with in-app purchases", DefineSymbol = "TRIALWITHFULL" };
        /// <summary>
        /// None sets no DefineSymbol, so its symbol stays null rather than the bare prefix.
        /// </summary>
        public static readonly BuildType None = new BuildType { Name = "None", Description = "Freebee, you are the boss!" };

        /// <summary>
        /// The order here runs from Free through TrialWithFull with None last, whereas the
        /// mediation arrays below put None first.
        /// </summary>
        public static readonly BuildType[] AllTypes = { Free, Fremium, Paid, Premium, Trial, TrialWithFull, None };

        private BuildType()
        {
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// The setter always prepends the prefix, so the getter returns something other than what
        /// was assigned. Assigning "FREE" yields "TYPE_FREE", and assigning "TYPE_FREE" yields
        /// "TYPE_TYPE_FREE", so strip the prefix before copying a symbol from one option to
        /// another. Unity fills the serialized field directly, so loaded data keeps the prefix it
        /// was saved with.
        /// </summary>
        public string DefineSymbol
        {
            get { return _DefineSymbol; }
            set { _DefineSymbol = DefinePrefix + value; }
        }
    }

    [Serializable]
    public sealed class AdsMediation
    {
        /// <summary>
        /// This follows the same prefix pattern as BuildType; e.g. DefineSymbol = "HEYZAP" stores
        /// "ADS_HEYZAP", and None keeps a null symbol.
        /// </summary>
        public static readonly string DefinePrefix = "ADS_";

        [SerializeField]
        private string _Name;
        [SerializeField]
        private string _DefineSymbol;

        public static readonly AdsMediation AdMofi = new AdsMediation { Name = "AdMofi", DefineSymbol = "ADMOFI" };
        public static readonly AdsMediation HeyZap = new AdsMediation { Name = "HeyZap", DefineSymbol = "HEYZAP" };
        public static readonly AdsMediation Admarvel = new AdsMediation { Name = "Admarvel", DefineSymbol = "ADMARVEL" };
        public static readonly AdsMediation None = new AdsMediation { Name = "None" };

        /// <summary>
        /// None comes first here, so index 0 is the no-mediation choice.
        /// </summary>
        public static readonly AdsMediation[] AllTypes = { None, AdMofi, HeyZap, Admarvel };

        private AdsMediation()
        {
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string DefineSymbol
        {
            get { return _DefineSymbol; }
            set { _DefineSymbol = DefinePrefix + value; }
        }
    }

    [Serializable]
    public sealed class PaymentMediation
    {
        /// <summary>
        /// With this prefix, UniBill's symbol is "IAP_UNITYBILLING" and NineGame's is
        /// "IAP_NINEGAME"; None keeps a null symbol.
        /// </summary>
        public static readonly string DefinePrefix = "IAP_";

        [SerializeField]
        private string _Name;
        [SerializeField]
        private string _DefineSymbol;

        /// <summary>
        /// The Name is "UnityBilling" even though the field is UniBill, so code that looks options
        /// up by Name must use "UnityBilling".
        /// </summary>
        public static readonly PaymentMediation UniBill = new PaymentMediation { Name = "UnityBilling", DefineSymbol = "UNITYBILLING" };
        public static readonly PaymentMediation NineGame = new PaymentMediation { Name = "NineGame", DefineSymbol = "NINEGAME" };
        public static readonly PaymentMediation None = new PaymentMediation { Name = "None" };

        public static readonly PaymentMediation[] AllTypes = { None, UniBill, NineGame };

        private PaymentMediation()
        {
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string DefineSymbol
        {
            get { return _DefineSymbol; }
            set { _DefineSymbol = DefinePrefix + value; }
        }
    }

    [Serializable]
    public sealed class GameServicesMediation
    {
        /// <summary>
        /// The prefix is spelled "GAMESEVICES_", so GooglePlayGameServices gets "GAMESEVICES_GPGS"
        /// and GameCenter gets "GAMESEVICES_GAMECENTER"; anything that checks these symbols must
        /// use this exact spelling.
        /// </summary>
        public static readonly string DefinePrefix = "GAMESEVICES_";

        [SerializeField]
        private string _Name;
        [SerializeField]
        private string _DefineSymbol;

        public static readonly GameServicesMediation GooglePlayGameServices = new GameServicesMediation { Name = "GooglePlayGameServices", DefineSymbol = "GPGS" };
        public static readonly GameServicesMediation GameCenter = new GameServicesMediation { Name = "GameCenter", DefineSymbol = "GAMECENTER" };
        public static readonly GameServicesMediation None = new GameServicesMediation { Name = "None" };

        public static readonly GameServicesMediation[] AllTypes = { None, GooglePlayGameServices, GameCenter };

        private GameServicesMediation()
        {
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string DefineSymbol
        {
            get { return _DefineSymbol; }
            set { _DefineSymbol = DefinePrefix + value; }
        }
    }
}
