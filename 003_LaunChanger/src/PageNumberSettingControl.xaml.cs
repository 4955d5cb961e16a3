/*
 * Lets the user choose how many launcher pages there are, reading the count from the option ini
 * file and writing it back. The constructor loads the stored count and selects combo index count
 * minus one. IsChange compares the loaded count with the selection plus one, and SaveIniFile
 * writes the selection plus one after taking a backup.
 */
using ApplicationCommon;
using LaunChanger.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LaunChanger
{
	/// <summary>
	/// ページ数の設定コントロール
	/// </summary>
	public partial class PageNumberSettingControl : SettingControl
	{
		// 変数━━━━━

		// 編集前のページ数
		private int _originalMaxPage = 7;


		// メソッド━━━━━

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PageNumberSettingControl() : base()
		{
			// InitializeComponent must run first so that launcherLabel and pageComboBox exist
			// before colours, text and the selection are set.
			InitializeComponent();

			// 個別パーツ初期化
			InitializeColor();
			InitializeString();

			// 設定ファイル読み込み
			LoadIniFile();

			// 値を反映
			pageComboBox.SelectedIndex = _originalMaxPage - 1;
		}

		/// <summary>
		/// 色設定
		/// </summary>
		public void InitializeColor()
		{
			launcherLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_CONTENT_TEXT));
		}
		/// <summary>
		/// 言語ファイル反映
		/// </summary>
		public void InitializeString()
		{
			launcherLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_LAUNCHER_STRING);
		}

		/// <summary>
		/// 設定ファイルを読み込む
		/// </summary>
		/// <returns>処理結果</returns>
		private bool LoadIniFile()
		{
			// ページ数の取得
			int.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_PAGE_NUMBER), out _originalMaxPage);

			// TryParse yields 0 when the key is missing or not a number, so that case falls back
			// to one page.
			if (_originalMaxPage == 0)
			{
				_originalMaxPage = 1;
			}

			return true;
		}
		/// <summary>
		/// 設定が変更されているかどうかを判定する
		/// </summary>
		/// <returns>true:データが変更されている/false:データが変更されていない</returns>
		protected override bool IsChange()
		{
			// The combo index is zero-based, so a stored count of 3 matches index 2.
			return _originalMaxPage != pageComboBox.SelectedIndex + 1;
		}
		/// <summary>
		/// 設定ファイルを書き込む
		/// </summary>
		/// <returns>処理結果</returns>
		protected override bool SaveIniFile()
		{
			// 変数
			bool processResult = true;
			try
			{
				// バックアップを作る
				IniFileUtility.BackupFile(App.OptionIniPath, true);

				// ページ数の更新
				processResult &= IniFileUtility.WriteStringToIniFile(App.OptionIniPath,
					IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_PAGE_NUMBER, (pageComboBox.SelectedIndex + 1).ToString());
			}
			catch (Exception)
			{
				// An exception from the backup or the write counts as a failure, the same as a
				// false write result.
				processResult = false;
			}

			// エラー
			if (!processResult)
			{
				// On failure the user is warned first, and then the backup taken above is
				// restored.
				App.ShowMessageBox(
					Window.GetWindow(this),
					App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_WARNING_TITLE),
					App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_FAILED_SAVE_FILE_MESSAGE),
					App.ButtonType.OK, App.IconType.WARNING, false);

				// バックアップファイルがある場合は元に戻す
				IniFileUtility.RestoreFile(App.OptionIniPath);
			}

			return processResult;
		}
	}
}
