/*
 * Supplies every menu and HUD label as a static read-only string property. Each getter compares
 * SelectionDataHolder.language with Turkish on every read and returns the Turkish text on a match
 * and the English text otherwise, so any value other than Turkish falls back to English. Nothing
 * is cached, so a language change shows up the next time a label is read, while text already
 * copied elsewhere stays as it was. MoviePlayer sets the language from the system language in its
 * Awake; reads before that see whatever value the field already held.
 */
using UnityEngine;

/// <summary>
/// Has no fields or instance members; a new label is one more property in the same form, Turkish
/// text first and English second.
/// </summary>
public class LangScript {
	/// <summary>
	/// TimeAttack, QuickRace, SpecEvents and Practice return game mode names.
	/// </summary>
	public static string TimeAttack {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"ZAMANA KARŞI":"TIME ATTACK";}
	}
	public static string QuickRace {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"YARIŞLAR":"QUICK RACE";}
	}
	public static string SpecEvents {
		// One label names two modes joined by a comma, in the same order in both languages.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"ÖZEL ETAP, DAYANIKLILIK":"SPECIAL EVENTS, SURVIVAL";}
	}
	public static string Practice {
		// The English text carries the word DRIFT, while the Turkish text has only the practice
		// word.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"ANTREMAN":"DRIFT PRACTICE";}
	}
	public static string Welcome {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"MERHABA":"WELCOME";}
	}
	public static string Guest {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"MİSAFİR":"GUEST";}
	}
	public static string Start {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"BAŞLAT":"START";}
	}
	
	public static string Loading {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"YÜKLENİYOR":"LOADING";}
	}
	public static string Settings {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"AYARLAR":"SETTINGS";}
	}
	public static string PlayerName {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"OYUNCU ADI":"PLAYER NAME";}
	}
	/// <summary>
	/// Short in English but a full phrase in Turkish, so this label's length differs widely between
	/// the two languages.
	/// </summary>
	public static string FX {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"ÖZEL EFEKTLER":"FX";}
	}
	public static string Off {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"KAPALI":"OFF";}
	}
	public static string Sound {
		// The text names both on and off states, so it reads the same whichever state it labels.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"SES AÇIK/KAPALI":"SOUND ON/OFF";}
	}
	public static string Low {
		// Low and Full give level words; Full's Turkish counterpart means high rather than full.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"DÜŞÜK":"LOW";}
	}
	public static string Full {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"YÜKSEK":"FULL";}
	}
	public static string Back {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"GERİ":"BACK";}
	}
	public static string Next {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"SONRAKİ":"NEXT";}
	}
	public static string Garage {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"GARAJ":"GARAGE";}
	}
	/// <summary>
	/// Same English text as Back but a different Turkish word, so the two are not interchangeable
	/// on Turkish screens.
	/// </summary>
	public static string MenuBack {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"ÖNCEKİ":"BACK";}
	}
	public static string Scores {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"SKORLAR":"SCORES";}
	}
	
	public static string Info {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"BİLGİ":"INFO";}
	}
	public static string Support {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"DESTEK":"SUPPORT";}
	}
	public static string Level {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"ETAP":"LEVEL";}
	}
	public static string Lap {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"TUR":"LAP";}
	}
	public static string Pos {
		// Returns a three-letter abbreviation in both languages.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"POZ":"POS";}
	}
	public static string TargetTime {
		// TargetTime and TargetPos are the only labels here in mixed case rather than capitals.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"Hedef Süre":"Target Time";}
	}
	public static string TargetPos {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"Hedef Pozisyon":"Target Position";}
	}
	public static string DontShow {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"BİR DAHA GÖSTERME":"DON'T SHOW AGAIN";}
	}
	public static string Ok {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"TAMAM":"OK";}
	}
	public static string Gz {
		// Returns a congratulations heading in either language.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"TEBRİKLER":"CONGRATULATIONS";}
	}
	public static string CarOpened {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"YENİ ARAÇ KAZANDIN":"YOU WON NEW CAR";}
	}
	public static string CarModified {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"ARACIN MODİFİYE EDİLDİ":"CAR HAS BEEN UPGRADED";}
	}
	
	public static string Resume {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"DEVAM":"RESUME";}
	}
	public static string Restart {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"TEKRAR":"RESTART";}
	}
	public static string Menu {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"MENÜ":"MENU";}
	}
	public static string Completed {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"GEÇİLDİ":"COMPLETED";}
	}
	public static string Failed {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"OLMADI":"FAILED";}
	}
	public static string YourTime {
		// YourTime and Survival both label durations; Survival returns a survival-time phrase, not
		// a single word.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"TOPLAM SÜREN":"YOUR TIME";}
	}
	public static string Survival {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"DAYANMA SÜREN":"SURVIVAL TIME";}
	}
	public static string Survived {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"DAYANDIN":"SURVIVED";}
	}
	public static string Best {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"EN İYİ":"BEST";}
	}
	public static string Last {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"SON":"LAST";}
	}
	public static string Gold {
		// Gold, Silver and Bronze give medal words, separate from the ordinals First, Second and
		// Third further down.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"ALTIN":"GOLD";}
	}
	public static string Silver {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"GÜMÜŞ":"SILVER";}
	}
	public static string Bronze {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"BRONZ":"BRONZE";}
	}
	public static string Arena {
		// Differs between languages only by the dotted capital İ in DRİFT.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"DRİFT ARENA":"DRIFT ARENA";}
	}
	public static string Sultan {
		// Returns the same text in both languages, so the language check changes nothing here.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"SULTANAHMET":"SULTANAHMET";}
	}
	public static string Kadikoy {
		// The English text spells the name with a plain O in place of Ö.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"KADIKÖY":"KADIKOY";}
	}
	public static string Harbor {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"LİMAN":"HARBOR";}
	}
	public static string Market {
		// Despite the property name, returns a car-park label in both languages.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"OTOPARK":"CAR PARK";}
	}
	public static string First {
		// First, Second and Third return ordinal words in both languages.
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"BİRİNCİ":"FIRST";}
	}
	public static string Second {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"İKİNCİ":"SECOND";}
	}
	public static string Third {
		get{return (SelectionDataHolder.language==SelectionDataHolder.SelectedLanguage.Turkish)?"ÜÇÜNCÜ":"THIRD";}
	}
	
}
