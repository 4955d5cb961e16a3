/*
 * Runs a configured startup sequence on a background thread. An INI file gives a count of entries
 * under COMMON, and each entry is loaded as a StartupInformation that either launches a program or
 * pauses for a set time, in order. StartStartup resolves the path and starts a BackgroundWorker
 * whose DoWork runs ExecuteStartup. StopStartup requests cancellation, which both the entry loop
 * and the process wait loop poll. The worker field is shared by these methods, so cancellation
 * only reaches the worker created by the latest StartStartup call, and OnFinishStartup is raised
 * when the work ends.
 */
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System;

namespace ApplicationCommon
{
    /// <summary>
    /// スタートアップ操作
    /// </summary>
    public class StartupOperation
    {
        /// <summary>
        /// スタートアップ
        /// </summary>
        private BackgroundWorker _startupWorker;
        /// <summary>
        /// スタートアップファイルパス
        /// </summary>
        private string _iniFilePath = "";
        /// <summary>
        /// キャプション
        /// </summary>
        private string _caption = "";

        /// <summary>
        /// コモン.
        /// </summary>
        private static readonly string INI_SECTION_COMMON = "COMMON";
        /// <summary>
        /// 数
        /// </summary>
        private static readonly string INI_KEY_NUMBER = "Number";
        /// <summary>
        /// 実行ファイルが存在しない
        /// </summary>
        private static readonly string NOT_EXIST_MESSAGE = "Program does not exist.";
        /// <summary>
        /// ファイルパス
        /// </summary>
        private static readonly string STR_FILE_PATH = "FilePath";

        /// <summary>
        /// スタートアップ操作処理完了ハンドラ。
        /// </summary>
        public delegate void ucStartupOperationHandler();
        /// <summary>
        /// スタートアップ操作処理完了。
        /// </summary>
        public event ucStartupOperationHandler OnFinishStartup;

        /// <summary>
        /// スタートアップを実行
        /// </summary>
        public void StartStartup(string startupIniPath, string caption)
        {
            // The resolved path and caption are kept in fields because DoWork and StartProcess
            // read them later on the worker thread.
            _iniFilePath = IniFileUtility.GetAbsolutePath(startupIniPath);
            _caption = caption;
            _startupWorker = new BackgroundWorker();
            // Cancellation is cooperative: CancelAsync only sets CancellationPending, which
            // ExecuteStartup and StartProcess check between steps.
            _startupWorker.WorkerSupportsCancellation = true; //キャンセルできるように

            //イベントハンドラの作成
            _startupWorker.DoWork += new DoWorkEventHandler(Startup_DoWork);
            _startupWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Startup_RunWorkerCompleted);

            //スタート
            _startupWorker.RunWorkerAsync();
        }

        /// <summary>
        /// スタートアップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Startup_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; setting Cancel afterwards records in the completion
            // arguments whether the sequence was stopped early.
            ExecuteStartup(_iniFilePath);
            
            if (_startupWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// スタートアップを中止
        /// </summary>
        public void StopStartup()
        {
            if (_startupWorker != null)
            {
                // A busy worker is only asked to stop, and an idle one is disposed and released
                // right away.
                if (_startupWorker.IsBusy)
                {
                    _startupWorker.CancelAsync();
                }
                else
                {
                    _startupWorker.Dispose();
                    _startupWorker = null;
                }
            }
        }

        /// <summary>
        /// スタートアップ処理完了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Startup_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised on completion whether the run finished, was cancelled or stopped at a failed
            // program.
            OnFinishStartup();
        }

        /// <summary>
        /// スタートアップ
        /// </summary>
        /// <param name="iniFilePath"></param>
        private void ExecuteStartup(string iniFilePath)
        {
            try
            {
                int iNumber = 0;
                // If the key is missing or not a number, TryParse leaves iNumber at 0 and no entry
                // runs. A negative count makes the array constructor throw, and the catch below
                // swallows it.
                int.TryParse(IniFileUtility.GetStringFromIniFile(iniFilePath, INI_SECTION_COMMON, INI_KEY_NUMBER), out iNumber);

                StartupInformation[] aStartupInformations = new StartupInformation[iNumber];

                for (int i = 0; i < iNumber; i++)
                {
                    aStartupInformations[i] = new StartupInformation();
                    // Entries are numbered from 1 in the file, so array slot i holds entry i + 1.
                    // All entries are read before any of them runs.
                    aStartupInformations[i].Load(iniFilePath, i + 1);
                }

                for (int i = 0; i < iNumber; i++)
                {
                    // Checked once per entry, so a cancel takes effect before the next program or
                    // pause starts.
                    if (_startupWorker.CancellationPending)
                    {
                        break;
                    }

                    if (aStartupInformations[i].stType == StartupInformation.StartupType.TYPE_EXE)
                    {
                        if (aStartupInformations[i].strPath == null || aStartupInformations[i].strPath == "")
                        {
                            continue;
                        }

                        // A missing program, a launch error or, when bCheck is set, a nonzero exit
                        // code ends the whole sequence, and later entries never run.
                        if (!StartProcess(aStartupInformations[i].strPath, aStartupInformations[i].strParam, aStartupInformations[i].bWait, aStartupInformations[i].bCheck))
                        {
                            break;
                        }
                        continue;                      
                    }


                    int iTimeMillisecond = 0;
                    if (aStartupInformations[i].tuUnit == StartupInformation.TimeUnit.TIME_MSEC)
                    {
                        iTimeMillisecond = aStartupInformations[i].iTime;
                    }
                    else
                    {
                        // Any unit other than milliseconds is taken as seconds, so an iTime of 3
                        // becomes a 3000 ms pause. The sleep itself is not interrupted by a
                        // cancel.
                        iTimeMillisecond = aStartupInformations[i].iTime * 1000;
                    }
                    System.Threading.Thread.Sleep(iTimeMillisecond);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// プロセスを起動。
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="parameter"></param>
        /// <param name="isWait"></param>
        /// <param name="isCheck"></param>
        /// <returns></returns>
        private bool StartProcess(string filePath, string parameter, bool isWait, bool isCheck)
        {
            bool bResult = true;
            // A path naming a directory passes this check as well as one naming a file.
            if (!Directory.Exists(filePath) && !File.Exists(filePath))
            {
                // The box is shown from the worker thread with no owner window, and
                // DefaultDesktopOnly places it on the active desktop.
                System.Windows.Forms.MessageBox.Show(NOT_EXIST_MESSAGE + "\n" + STR_FILE_PATH + "=" + filePath, _caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                return false;
            }

            ProcessStartInfo saStartInfo = new ProcessStartInfo(filePath);
            saStartInfo.WindowStyle = ProcessWindowStyle.Normal;
            saStartInfo.Arguments = parameter;

            try
            {
                Process saProcess = Process.Start(saStartInfo);
                // Waiting polls HasExited every millisecond so that a cancel can break out. A
                // check implies a wait because the exit code is only known after exit.
                if (saProcess != null && (isWait || isCheck))
                {
                    while (!saProcess.HasExited)
                    {
                        if (_startupWorker.CancellationPending) { break; }
                        System.Threading.Thread.Sleep(1);
                    }
                }

                if (saProcess != null && isCheck)
                {
                    // Only an exit code of 0 counts as success. If a cancel broke the wait, the
                    // process has not exited, reading ExitCode throws, and the catch turns the
                    // result into false.
                    bResult = saProcess.ExitCode == 0;
                }

                // Process.Start can return null without an exception, and in that case the result
                // stays true.
                if (saProcess != null)
                {
                    saProcess.Dispose();
                    saProcess = null;
                }
            }
            catch (Exception)
            {
                bResult = false;
            }
            return bResult;
        }
    }
}
