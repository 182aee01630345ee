/*
 * Carries the dependencies the settings window reads when shown: localization, the current
 * player's data, settings data, user audio settings and the social network manager. It maps to the
 * Settings window type, is not urgent and is marked single.
 */
using NorleTia.Audio;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model;
using CasualPoker.Social;
using NorleTia.WinSystem;

namespace CasualPoker.View.Windows.Settings {
    
	public class SettingsWindowInfo : BaseWindowInfo {
		public readonly ILocalizationController localizationController;
        public readonly PlayerData currentPlayerData;
	    public readonly SettingsData settings;
	    public readonly IUserAudioSettings audio;
	    public readonly ISNManager snManager;
	    
		/// <summary>
		/// Stores each argument as given, without null checks; SettingsWindow.OnSupportClick
		/// tolerates a null settings but dereferences the others directly.
		/// </summary>
		public SettingsWindowInfo(ILocalizationController localizationController, PlayerData currentPlayerData, SettingsData s, 
            IUserAudioSettings audio, ISNManager snManager) {
            this.localizationController = localizationController;
            this.currentPlayerData = currentPlayerData;
            this.audio = audio;
            settings = s;
            this.snManager = snManager;
		}

		public override WindowType windowType {
			get { return PokerWindowType.Get(EWindowType.Settings); }
		}
	    
	    public override bool isUrgent {
	        get { return false; }
	    }
	    
	    protected override bool isSingle {
	        get { return true; }
	    }
	}
}
