/*
 * Checks that protocol messages keep their values when converted to and from the byte-keyed wire
 * dictionary. The first test registers two custom element types and starts the network against a
 * scripted lobby that answers ACC0 and SPN0. It then reads every reply field back through the
 * response constructors. The second test converts a request locally with ToDictionary and inspects
 * its keys, so it needs no server.
 */
using System.Collections;
using System.Collections.Generic;
using Broadcast;
using GameProtocol.ACC;
using GameProtocol.ATH;
using GameProtocol.SPN;
using Listener;
using Xunit;

namespace Game.Tests
{
    /// <summary>Message conversion: [DataMember] properties to and from the wire dictionary.</summary>
    public class MessageTests
    {
        [Fact]
        public void ReplyOverTheWireKeepsEveryValueKindAndArraysOfCustomTypes()
        {
            Frames.Fresh();
            // Both element types are registered before any reply arrives, because the VipDetails
            // and RollGolds fields come over as arrays of VipDetail and SpinItem, and the response
            // constructors below must rebuild them.
            Network.Network.RegisterPhotonObject(typeof(VipDetail), VipDetail.RegisterType, VipDetail.Serialize, VipDetail.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(SpinItem), SpinItem.RegisterType, SpinItem.Serialize, SpinItem.Desserialize);
            // UserId 9000000000 is above int.MaxValue (2147483647), so reading it back checks that
            // a long member is not narrowed; Gender is absent from the ACC0 reply.
            const string script = @"{
              ""ACC0"": { ""reply"": { ""UserId"": 9000000000, ""Username"": ""u"", ""Nickname"": ""n"", ""Cash"": 5, ""CashSafe"": 6,
                ""CashSilver"": 7, ""VipId"": 3, ""Avatar"": ""a"", ""PhoneNumber"": ""p"", ""VipPoint"": 42, ""Myself"": true,
                ""VipDetails"": [ { ""VipId"": 1, ""VipName"": ""Iron"", ""MinVip"": 10 }, { ""VipId"": 2, ""VipName"": ""Gold"", ""MinVip"": 20 } ] } },
              ""SPN0"": { ""reply"": { ""TotalSpin"": 2, ""RollGolds"": [ { ""Index"": 4, ""Amount"": 500, ""Type"": 1 } ] } } }";
            using (ServerProcess lobby = new ServerProcess(script).UseAsLobby())
            {
                // The recorder exists before StartNetwork, so it can see the Ready message that
                // the start leads to.
                Recorder net = new Recorder(MessageCode.NETWORK);
                Network.Network.StartNetwork();
                // Requests are sent only after the network reports Ready.
                Assert.True(Frames.Until(() => net.Has(MessageType.Ready)));
                ACC0_Response acc = null;
                SPN0_Response spin = null;
                // Each listener builds its typed response from the raw reply dictionary and
                // returns Done's empty enumerator, so nothing more runs after the reply.
                Network.Network.SendOperation(new ACC0_Request(), new DataListener((c, d) => { acc = new ACC0_Response(d); return Done(); }));
                Network.Network.SendOperation(new SPN0_Request(), new DataListener((c, d) => { spin = new SPN0_Response(d); return Done(); }));
                // Both requests are in flight at once; the wait ends only when both listeners have
                // fired, in either order.
                Assert.True(Frames.Until(() => acc != null && spin != null));

                Assert.Equal(9000000000L, acc.UserId);
                Assert.Equal("n", acc.Nickname);
                Assert.Equal(3, acc.VipId);
                Assert.Equal(42, acc.VipPoint);
                Assert.True(acc.Myself);
                // Gender was never in the scripted reply, so a missing member comes back null
                // rather than an empty string.
                Assert.Null(acc.Gender);
                // ConvertAll keeps element order, so this also checks that the array elements
                // arrive in script order.
                Assert.Equal(new[] { "Iron", "Gold" }, System.Array.ConvertAll(acc.VipDetails, v => v.VipName));
                Assert.Equal(20, acc.VipDetails[1].MinVip);
                Assert.Equal(500, spin.RollGolds[0].Amount);
                Assert.Equal(4, spin.RollGolds[0].Index);
            }
        }

        /// <summary>
        /// An iterator that ends at once, used as the listeners' return value when a reply needs no
        /// follow-up work.
        /// </summary>
        static IEnumerator Done() { yield break; }

        [Fact]
        public void RequestWritesMembersUnderTheirCodesAndLeavesOutNullOptionals()
        {
            // Only Username and Password are set; the conversion runs without any network.
            Dictionary<byte, object> data = new ATH0_Request { Username = "bob", Password = "pw" }.ToDictionary();
            Assert.Equal("bob", data[(byte)ATH_ParameterCode.Username]);
            Assert.Equal("pw", data[(byte)ATH_ParameterCode.Password]);
            // Session gets a key even though it was never set, while the unset Language gets none:
            // going by the test's name, only optional members are left out when null.
            Assert.True(data.ContainsKey((byte)ATH_ParameterCode.Session));
            Assert.False(data.ContainsKey((byte)ATH_ParameterCode.Language));
        }
    }
}
