/*
 * Runs the app library's providers against the in-process server host on a loopback port. Each
 * test instance gets its own temp directory holding the server data, the SQLite file and the
 * settings file. The constructor finds a free port, starts the host and points the static
 * CmmVariable settings at it. The collection attribute keeps tests in the same collection from
 * running in parallel, since they share those static fields. SignIn registers through the OTP
 * flow, reading the code from the server's sms log. Offer creates an order that the order tests
 * build on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using SQLite;
using Xunit;

namespace Tests
{
    // The library's providers, as the app calls them, against the server replacement on a free loopback port.
    [Collection("CmmVariable")]
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// A worker ID the server resolves to a named worker, as the Error998 test checks.
        /// </summary>
        const string Worker1 = "6f1c2a10-0000-4000-8000-000000000001";
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets a fresh random directory.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "srv_" + Path.GetRandomFileName());
        readonly WebApplication app;
        readonly string url;

        public ServerTests()
        {
            // Port 0 lets the OS choose a free port. The listener is stopped so the host can bind
            // it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            app = Server.ServerHost.Start(url, Path.Combine(dir, "server"));
            CmmVariable.sysConfig = new ConfigVariable { Domain = url };
            CmmVariable.M_DataPath = Path.Combine(dir, "app.db3");
            CmmVariable.M_settingFileName = Path.Combine(dir, "config.json");
            CmmVariable.M_AutoReLoginNum = 0;
            CmmVariable.M_AuthenticatedHttpClient = CmmFunction.InstanceHttpClient();
            CmmFunction.instanceDB(CmmVariable.M_DataPath);
        }

        public void Dispose()
        {
            app.StopAsync().Wait();
            // An IOException while deleting is ignored, so a file still held open does not fail
            // the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Posts the body as JSON (empty by default), blocks for the reply and returns its text.
        /// </summary>
        string Admin(string path, string body = "")
        {
            using (var c = new HttpClient())
                return c.PostAsync(url + path, new StringContent(body, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        }

        BeanUser SignIn(string mobile = "0911111111")
        {
            var pu = new ProviderUser();
            BeanUser ret = null;
            // The reply is pipe-separated. Field 0 is the result, 1 is handed to
            // CustomerConfirmOTP, 2 is the MD5 hash of the OTP, and 3 is the user ID.
            string[] res = pu.RegistUser(new BeanUser { Mobile = mobile }, ref ret).Split('|');
            Assert.Equal("SUCCESS", res[0]);
            // The server logs each SMS as a line starting with the mobile; the second
            // space-separated field is the code, and the last such line is the newest.
            string otp = File.ReadAllLines(Path.Combine(dir, "server", "sms.txt")).Last(i => i.StartsWith(mobile)).Split(' ')[1];
            Assert.Equal(res[2], otp.GetMd5Hash());
            // DeviceInfo is set before confirmation so the server records the push token "tok-"
            // plus the mobile, which the accept test polls.
            CmmVariable.sysConfig.DeviceInfo = JsonConvert.SerializeObject(new DeviceInfo { DeviceId = "dev", DevicePushToken = "tok-" + mobile, DeviceOS = 1 });
            BeanUser user = pu.CustomerConfirmOTP(new BeanUser { ID = res[3], Mobile = mobile, Tel = mobile, OtpCode = otp, VerifyCode = otp }, res[1]);
            Assert.Equal(1, user.Status);
            CmmVariable.sysConfig.Mobile = user.Mobile;
            // The saved OTP is the hash, not the plain code; the Error998 test relies on it to
            // sign in again.
            CmmVariable.sysConfig.OTP = res[2];
            CmmVariable.sysConfig.PinCode = user.PinCode;
            return user;
        }

        BeanOrder Offer()
        {
            var sub = new BeanSubOrder();
            var order = new BeanOrder { ServiceId = 101, ServiceCategoryId = "11", ServiceNum = 1, PersonNum = 1, StartDate = DateTime.Now.AddDays(1), Address = "Chợ Bến Thành", AdLat = 10.77f, AdLong = 106.69f };
            Assert.True(new ProviderOrder().OfferOrder(order, ref sub));
            // The server prices this order (service 101, one person, one unit) at 160000.
            Assert.Equal(160000, sub.OrderObject.Price);
            Assert.Equal(sub.OrderObject.ID.ToLower(), sub.OrderObject.ID);
            return sub.OrderObject;
        }

        [Fact]
        public void OtpSignIn_GivesTheSessionThatLaterCallsNeed()
        {
            // Before sign-in there is no session and the call returns null; afterwards a new
            // account has "0,0".
            Assert.Null(new ProviderUser().getMoneyOfUser());
            SignIn();
            Assert.Equal("0,0", new ProviderUser().getMoneyOfUser());
        }

        [Fact]
        public void Error998_SignsInAgainWithTheSavedOtpHash_AndReplays()
        {
            SignIn();
            // Swaps in a client without a session. Per the test name, the server answers error
            // 998, the library signs in again with the saved OTP hash and replays the call. The
            // static client is then a new instance.
            var anonymous = CmmFunction.InstanceHttpClient();
            CmmVariable.M_AuthenticatedHttpClient = anonymous;
            List<BeanUser> users = new ProviderUser().GetUsersInfo(new List<string> { Worker1 });
            Assert.Equal("Nguyễn Văn An", users.Single().FullName);
            Assert.NotSame(anonymous, CmmVariable.M_AuthenticatedHttpClient);
        }

        [Fact]
        public void UpdateMasterData_StoresThenOnlyChangesAndDeletions()
        {
            var pb = new ProviderBase();
            Thread.Sleep(1100);
            Assert.True(pb.UpdateMasterData<BeanRegion>());
            string first = pb.getVariableFromDB("BeanRegion").Value;
            using (var con = new SQLiteConnection(CmmVariable.M_DataPath))
                con.Execute("UPDATE BeanRegion SET Title = 'local' WHERE ID = 3");
            // On the server, row 2 is changed, row 4 added and row 1 deleted.
            Admin("/admin/row?table=BeanRegion", "{\"ID\":2,\"Title\":\"Trung Bộ\"}");
            Admin("/admin/row?table=BeanRegion", "{\"ID\":4,\"Title\":\"Tây Nguyên\"}");
            Admin("/admin/delete?table=BeanRegion&key=1");
            Assert.True(pb.UpdateMasterData<BeanRegion>());
            // Deletions arrive through the BeanItemDeleted sync, not the region sync, so both
            // calls are needed to drop row 1.
            Assert.True(pb.UpdateMasterData<BeanItemDeleted>());
            using (var con = new SQLiteConnection(CmmVariable.M_DataPath))
                Assert.Equal("2 Trung Bộ|3 local|4 Tây Nguyên", string.Join("|", con.Table<BeanRegion>().OrderBy(r => r.ID).ToList().Select(r => r.ID + " " + r.Title)));
            // The stored sync stamp is compared as a string and must not move backwards.
            Assert.True(string.CompareOrdinal(pb.getVariableFromDB("BeanRegion").Value, first) >= 0);
        }

        [Fact]
        public void GetService_StoresItsSyncDate()
        {
            var ps = new ProviderService();
            Assert.True(ps.GetService(false, 1000));
            Assert.NotNull(ps.getVariableFromDB("BeanService"));
        }

        [Fact]
        public void OfferedOrder_AcceptedByWorker_ReadBackByUpdateOrder_AndPushed()
        {
            SignIn();
            var po = new ProviderOrder();
            string id = Offer().ID;
            Assert.True(po.UpdateOrder());
            // The accept call names the worker, and its reply must carry status 1.
            Assert.Contains("\"Status\":1", Admin("/worker/accept?order=" + id + "&worker=" + Worker1));
            // The second UpdateOrder pulls the accepted status and the worker into the local
            // table.
            Assert.True(po.UpdateOrder());
            using (var con = new SQLiteConnection(CmmVariable.M_DataPath))
            {
                BeanOrder local = con.Find<BeanOrder>(id);
                Assert.Equal(1, local.Status);
                Assert.Equal(Worker1, local.WorkerId);
            }
            using (var c = new HttpClient())
                Assert.Contains("\"TemplateId\":\"409\",", c.GetStringAsync(url + "/push/poll?token=tok-0911111111").Result);
        }

        [Fact]
        public void CompleteOrder_RefusesAWrongPinCode()
        {
            SignIn();
            var po = new ProviderOrder();
            BeanOrder order = Offer();
            // A wrong PIN gives key "ERR"; the PIN saved at sign-in gives "SUCCESS" with value
            // "4".
            Assert.Equal("ERR", po.CompleteOrder(order, new List<BeanOrderMaterialDetail>(), "0000", 0).Key);
            Assert.Equal(new KeyValuePair<string, string>("SUCCESS", "4"), po.CompleteOrder(order, new List<BeanOrderMaterialDetail>(), CmmVariable.sysConfig.PinCode, 0));
        }
    }
}
