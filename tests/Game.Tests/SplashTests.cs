/*
 * Drives the splash scene (build index 0) against a scripted lobby whose UDT0 reply carries a
 * chosen LatestVersion, and checks which scene the client ends in. Each test resets frame state
 * with Frames.Fresh and starts a ServerProcess from Script's JSON. It registers that process as
 * the lobby inside a using block, so the process is disposed when the test ends. It then loads
 * scene 0 and waits with Frames.Until for the expected scene or pop-up.
 */
using AppConfig;
using UnityEngine;
using UnityEngine.SceneManagement;
using View.DialogEx;
using Xunit;

namespace Game.Tests
{
    /// <summary>J01: the splash connects, asks UDT0, offers the update and loads the next scene.</summary>
    public class SplashTests
    {
        /// <summary>
        /// A bare key/value pair rather than a JSON object, so it is only valid once Script wraps
        /// it in braces. Its Session is s1, unlike the s0 that SavedLoginGoesStraightHome stores.
        /// </summary>
        const string Login = @"""ATH0"": { ""reply"": { ""UserId"": 7, ""Nickname"": ""bob"", ""Cash"": 100, ""CashSafe"": 0, ""GameId"": """", ""VipId"": 1, ""Avatar"": """", ""Session"": ""s1"", ""PhoneNumber"": """", ""VipPoint"": 0, ""TotalSpin"": 0 } }";

        /// <summary>
        /// Builds the whole lobby script. Script("4.1.0") yields an object with a UDT0 reply whose
        /// LatestVersion is 4.1.0, followed by the shared ATH0 entry. The version is concatenated
        /// raw, so it must contain no quote characters.
        /// </summary>
        static string Script(string version)
        {
            return @"{ ""UDT0"": { ""reply"": { ""LatestVersion"": """ + version + @""", ""BundleUrl"": ""bundles"", ""IsEpicCard"": 1, ""GooglePurchase"": [] } }, " + Login + " }";
        }

        [Fact]
        public void SplashLoadsTheLoginSceneFromTheUdt0Bundle()
        {
            Frames.Fresh();
            // 4.0.2 is the same version the TaiXiu tile names use. No update pop-up is expected,
            // and the splash goes straight on to LoginScene.
            using (new ServerProcess(Script("4.0.2")).UseAsLobby())
            {
                SceneManager.LoadScene(0);
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "LoginScene"));
            }
        }

        [Fact]
        public void NewerVersionOffersTheUpdateAndCancelGoesOn()
        {
            Frames.Fresh();
            using (new ServerProcess(Script("4.1.0")).UseAsLobby())
            {
                SceneManager.LoadScene(0);
                GameObject popup = null;
                // Waits for the dialog singleton to exist and for its goFullPopup child to be
                // active. popup is assigned inside the lambda as a side effect of the check.
                Assert.True(Frames.Until(() => DialogExViewScript.Instance != null && (popup = DialogExViewScript.Instance.transform.FindExisting("goFullPopup").gameObject).activeSelf));
                Assert.Contains("4.1.0", Scene.Text(DialogExViewScript.Instance.gameObject, "txtMessage"));
                // Before decline is clicked, the update offer must hold the client on the splash.
                Assert.NotEqual("LoginScene", SceneManager.GetActiveScene().name);
                Scene.Click(DialogExViewScript.Instance.transform.FindExisting("btnDecline").gameObject);
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "LoginScene"));
            }
        }

        [Fact]
        public void SavedLoginGoesStraightHome()
        {
            Frames.Fresh();
            using (new ServerProcess(Script("4.0.2")).UseAsLobby())
            {
                // A stored user name and session send the splash to HomeScene instead of
                // LoginScene.
                ClientConfig.UserInfo.UNAME = "bob";
                ClientConfig.UserInfo.SESSION = "s0";
                SceneManager.LoadScene(0);
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "HomeScene"));
                // Clears the saved name so the tests that follow start without one.
                ClientConfig.UserInfo.UNAME = "";
            }
        }
    }
}
