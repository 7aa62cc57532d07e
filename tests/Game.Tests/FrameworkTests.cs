using BrareVo.CaoThap;
using Broadcast;
using GameProtocol.SLT;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A real view and controller pair through the framework: the honours popup of Cao Thap.</summary>
    public class FrameworkTests
    {
        [Fact]
        public void UiEventReachesTheControllerAndItsReplyReachesTheViewsUpdateMethod()
        {
            Frames.Fresh();
            Network.Network.RegisterPhotonObject(typeof(TopGame), TopGame.RegisterType, TopGame.Serialize, TopGame.Desserialize);
            using (new ServerProcess(@"{ ""SLT4"": { ""reply"": { ""Tops"": [ { ""Nickname"": ""ann"", ""WinCash"": 5000, ""Blind"": 100, ""CreateTime"": ""t"", ""Description"": """" } ] } } }").UseAsLobby())
            {
                Recorder net = new Recorder(MessageCode.NETWORK);
                Network.Network.StartNetwork();
                Assert.True(Frames.Until(() => net.Has(MessageType.Ready)));
                GameObject popup = Hierarchy.BuildBlank("Honours", null, new[] { typeof(CaoThapPopupVinhDanhScript) }, 0);
                EngineLoop.RunFrame();
                popup.GetComponent<CaoThapPopupVinhDanhScript>().Show(true);

                Transform list = popup.transform.FindExisting("listContent");
                Assert.True(Frames.Until(() => list.childCount > 1 && list.GetChild(1).gameObject.activeSelf));
                Assert.Equal("ann", Scene.Text(list.GetChild(1).gameObject, "textAccount"));
                Assert.False(list.GetChild(2).gameObject.activeSelf);
            }
        }
    }
}
