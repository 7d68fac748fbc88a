/*
 * Each command is a pair: a handler with the EventHandler signature (object, EventArgs), which can
 * be attached directly to a menu or toolbar event, and a bool property for the command's enabled
 * state. A child window implementing this interface must supply all ten pairs, plus the
 * information text, even for commands it never enables.
 */
using System;

namespace ProAna3D
{
    /// <summary>
    /// What the main window calls on its active child window: the toolbar's commands, whether
    /// each is enabled, and the text of the Info window
    /// </summary>
    public interface IProAna3DForms
    {
        void ProAna3DMainFormSaveAsDataFile(object obj, EventArgs ea);
        bool ProAna3DMainFormSaveAsDataFileEnabled { get; }
        void ProAna3DMainFormViewSetting(object obj, EventArgs ea);
        bool ProAna3DMainFormViewSettingEnabled { get; }
        void ProAna3DMainFormCopyToClipboard(object obj, EventArgs ea);
        bool ProAna3DMainFormCopyToClipboardEnabled { get; }
        void ProAna3DMainFormDraw3D(object obj, EventArgs ea);
        bool ProAna3DMainFormDraw3DEnabled { get; }
        void ProAna3DMainFormBasicParameters(object obj, EventArgs ea);
        bool ProAna3DMainFormBasicParametersEnabled { get; }
        void ProAna3DMainFormEvaluateAreVolume(object obj, EventArgs ea);
        bool ProAna3DMainFormEvaluateAreVolumeEnabled { get; }
        void ProAna3DMainFormROICreateNewWindow(object obj, EventArgs ea);
        bool ProAna3DMainFormROICreateNewWindowEnabled { get; }
        void ProAna3DMainFormRegression(object obj, EventArgs ea);
        bool ProAna3DMainFormRegressionEnabled { get; }
        void ProAna3DMainFormFilter(object obj, EventArgs ea);
        bool ProAna3DMainFormFilterEnabled { get; }
        void ProAna3DMainFormInvalidDataConnection(object obj, EventArgs ea);
        bool ProAna3DMainFormInvalidDataConnectionEnabled { get; }
        /// <summary>
        /// Text only; unlike the entries above it has no handler or enabled flag.
        /// </summary>
        string ProAna3DMainFormInformation { get; }
    }
}
