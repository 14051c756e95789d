/*
 * Pushes the active road into a running MotionDesk instance through its COM automation server.
 * UpdateScene opens a message group, then walks from the application to the active project, the
 * active experiment and the scene manager. At the end it generates the scene from
 * ActiveRoad.AbsolutePath. Any missing link or thrown exception leaves the result false. The
 * finally block then submits a success or failure message, closes the group and resets the cursor.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ModelDesk.RoadGenerator.Data;
using torneTec.ModelDesk.RoadGenerator.GUI;

using torneTec.MDLDProjectManagerInternalLib;
using torneTec.XDeskFrameLib2;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ModelDesk.RoadGenerator
{
    internal static class MotionDeskAdapter
    {
         #region public

        internal static bool UpdateScene(Road RoadModel)
        {
            bool success = false;

            // Every early return below still passes through finally, which closes this group.
            MessageManager.Instance.OpenMessageGroup(new MAIN_MOTIONDESK_STARTING_UPDATE());
            try
            {
                if (IsMotionDeskRunning())
	            {
                    // GetTypeFromProgID returns null when the ProgID is not registered, and
                    // CreateInstance then throws. The catch turns that into a failed update.
                    MotionDesk.Automation.IMoApplication app = Activator.CreateInstance(Type.GetTypeFromProgID("MotionDesk.Application")) as MotionDesk.Automation.IMoApplication;
                    if (null != app)
                    {
                        MotionDesk.Automation.IMoActiveProject prj = app.ActiveProject;
                        if (null == prj)
                        {
                            MessageManager.Instance.Submit(new MAIN_MOTIONDESK_NO_PROJECT());
                            // finally still runs after this return, so this specific message is
                            // followed by the general failure message.
                            return success;
                        }

                        MotionDesk.Automation.IMoActiveExperiment exp = prj.ActiveExperiment;
                        if (null == exp)
                        {
                            MessageManager.Instance.Submit(new MAIN_MOTIONDESK_NO_EXPERIMENT());
                            return success;
                        }

                        MotionDesk.Automation.IMoSceneManager sceneManager = exp.SceneManagement;
                        if (null != sceneManager)
                        {
                            // RoadModel is used only for this height check. A road below zero adds
                            // a warning, but the scene is still generated.
                            HeightCheckResult heightMessage = RoadModel.CheckRoadHeight(1);
                            if (null != heightMessage && heightMessage.RoadIsBelowZero)
                            {
                                // Both values are rounded to two decimals for the message, for
                                // example -0.4567 becomes -0.46.
                                double height = Math.Round(heightMessage.MinimumHeightArea.MinimumHeightValue, 2);
                                double roadLength = Math.Round(heightMessage.MinimumHeightArea.MinimumHeightS, 2);
                                MessageManager.Instance.Submit(new MAIN_MOTIONDESK_ROAD_BELOW_ZERO(height, roadLength));
                            }

                            Cursor.Current = Cursors.WaitCursor;
                            // The scene comes from the file at ActiveRoad.AbsolutePath, not from
                            // the RoadModel argument.
                            sceneManager.GenerateScene(ActiveRoad.AbsolutePath);
                            success = true;
                        }
                    }
                }
                else
	            {
                    MessageManager.Instance.Submit(new MAIN_MOTIONDESK_NOT_RUNNING());
                    return success;
	            }
            }
            catch { }
            finally
            {

                // An exception in try skips setting success, so it surfaces here only as the
                // failure message, without the exception's details.
                if (success)
                {
                    MessageManager.Instance.Submit(new MAIN_MOTIONDESK_UPDATE_SUCCESS());
                }
                else
                {
                    MessageManager.Instance.Submit(new MAIN_MOTIONDESK_UPDATE_FAIL());
                }

                MessageManager.Instance.CloseLastMessageGroup();         
            
                // A full garbage collection runs on every call, whatever the outcome.
                GC.Collect();
                Cursor.Current = Cursors.Default;
            }
            
            return success;
        }
        #endregion

        #region private

        private static bool IsMotionDeskRunning()
        {
            
            String processName = "motiondesk";

            Process[] runningProcesses = Process.GetProcesses();
            foreach (Process process in runningProcesses)
            {
                // ProcessName carries no file extension, and lowering it makes the match
                // case-insensitive, so MotionDesk and MOTIONDESK both match. The first match ends
                // the scan.
                if (process.ProcessName.ToLower() == processName)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
