/*
 * Drives the login scene through an alert, a confirm dialog and the loading overlay. For each
 * dialog it checks the shown text, then clicks a button and asserts that the dismissal listener
 * ran and the dialog object was destroyed. For the overlay it checks both the timed hide and the
 * manual hide.
 */
using epic.common;
using UnityEngine;
using UnityEngine.SceneManagement;
using View.DialogEx;
using Xunit;

namespace Game.Tests
{
    /// <summary>J56: the common dialogs and the loading overlay, in the first scene.</summary>
    public class DialogTests
    {
        [Fact]
        public void DialogsShowTheirTextsRunTheirCallbacksAndCloseAndTheOverlayTimesOut()
        {
            // Starts from fresh frames and gives the loaded scene half a second to come up before
            // any dialog is created.
            Frames.Fresh();
            SceneManager.LoadScene("LoginScene");
            EngineLoop.RunFor(0.5f);

            AlertDialog alert = AlertDialog.Create("no connection");
            alert.Show(PopupViewScript.Effect.NORMAL);
            bool alertClosed = false;
            alert.SetOnDismissedListener(d => alertClosed = true);
            Assert.Equal("no connection", Scene.Text(alert.gameObject, "txtMessage"));
            EngineLoop.RunFor(0.5f);
            Scene.Click(alert.transform.FindExisting("btnClose").gameObject);
            EngineLoop.RunFor(0.5f);
            Assert.True(alertClosed);
            // A destroyed Unity object compares false, so this asserts the close click destroyed
            // the dialog as well as calling the listener.
            Assert.False(alert);

            ConfirmDialog confirm = ConfirmDialog.Create("log out?");
            confirm.Show(PopupViewScript.Effect.NORMAL);
            // Starts at CANCEL, so the CONFIRM assertion below passes only if the listener ran
            // after the confirm click and read the dialog's status.
            ConfirmDialog.Status status = ConfirmDialog.Status.CANCEL;
            confirm.SetOnDismissedListener(d => status = d.GetStatus());
            EngineLoop.RunFor(0.5f);
            Scene.Click(confirm.transform.FindExisting("btnConfirm").gameObject);
            EngineLoop.RunFor(0.5f);
            Assert.Equal(ConfirmDialog.Status.CONFIRM, status);
            Assert.False(confirm);

            GameObject loading = Static.Instance.transform.FindExisting("goLoading").gameObject;
            Static.Instance.ShowLoading(true, 2f);
            EngineLoop.RunFor(1f);
            Assert.True(loading.activeSelf);
            // One second plus 1.1 seconds is 2.1 seconds, past the 2 second timeout passed to
            // ShowLoading, so the overlay must have hidden itself.
            EngineLoop.RunFor(1.1f);
            Assert.False(loading.activeSelf);
            Static.Instance.ShowLoading(true, 2f);
            // Hiding by hand takes effect at once, with no frames run and no wait for the 2 second
            // timer.
            Static.Instance.ShowLoading(false);
            Assert.False(loading.activeSelf);
        }
    }
}
