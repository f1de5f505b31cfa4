/*
 * Sends protocol requests through a RequestExecutor whose transport is a lambda. The lambda
 * records each outgoing IHttpRequest in sent and answers with a canned status and body. Each test
 * then inspects sent for the method, URL, headers and body that the request class produced. It
 * also checks how the executor turned the reply into a typed result or an exception. Header and
 * the URL checks expect exactly one recorded request, so a test that sends twice clears sent in
 * between.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Nornerio.CoreData.Authorization;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol;
using Nornerio.Protocol.API.Auth;
using Nornerio.Protocol.API.OAuth;
using Nornerio.Protocol.API.Prop;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo;
using Xunit;
using EdnParser = Nornerio.Bamboo.Parsers.EdnParser.Parser;
using JsonParser = Nornerio.Bamboo.Parsers.JsonParser.Parser;

namespace IntegratedClient.Tests.Libraries
{
    // Protocol requests built from their request classes and sent through a fake transport.
    public class ProtocolRequestTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so this list starts empty in each one;
        /// all executors made within a test share it.
        /// </summary>
        private readonly List<IHttpRequest> sent = new List<IHttpRequest>();

        private RequestExecutor Executor(int status, string body) =>
            new RequestExecutor(request =>
            {
                sent.Add(request);
                // A null body gives a response with no data, which the last test uses to trigger a
                // server-error exception.
                return Task.FromResult<IHttpResponse>(new HttpResponse(status, body == null ? null : Encoding.UTF8.GetBytes(body)));
            }, new JsonParser(), new EdnParser());

        /// <summary>
        /// Single throws unless exactly one request was sent and exactly one header has this name,
        /// so a duplicate send or header fails the test.
        /// </summary>
        private string Header(string name) => sent.Single().Headers.Single(h => h.Key == name).Value;

        /// <summary>
        /// Minimal ITokenRequest. Its type selects the URL path segment (/lin-quick) and its post
        /// string becomes the form body, as the second test checks.
        /// </summary>
        private class QuickLogin : ITokenRequest
        {
            public TokenRequestType Type() => TokenRequestType.LinQuick;
            public string BuildPostStr() => "code=abc&device=d1";
        }

        [Fact]
        public async Task A_pull_request_posts_its_edn_body_and_reads_the_typed_reply()
        {
            var pull = (Edn.EVector) EdnHelper.KwVector("user/name", "user/nick-name");
            // The test expects the body to hold only :op/name, :target/user and :op/pull.
            var request = new UserPropertyRequest(new Uri("http://127.0.0.1/pull"), "bob", (Edn.EMap) null, null, pull, "tok", AcceptType.Edn);

            var user = await Executor(200, "{:user/name \"bob\", :user/nick-name \"Bob \\\"B\\\"\"}").Execute(request);

            Assert.Equal("Bob \"B\"", user.nickName);
            Assert.Equal(HttpMethod.Post, sent.Single().Method);
            Assert.Equal("Bearer tok", Header("Authorization"));
            Assert.Equal("application/edn", Header("Content-Type"));
            var expected = Edn.MapOf(
                Tuple.Create(Edn.Kw("op", "name"), Edn.Kw("user", "property")),
                Tuple.Create(Edn.Kw("target", "user"), Edn.NewEString("bob")),
                Tuple.Create(Edn.Kw("op", "pull"), (Edn) pull));
            // The body is compared as parsed EDN rather than text, so key order and spacing in the
            // sent bytes do not matter.
            Assert.Equal(expected, Edn.Parse(Encoding.UTF8.GetString(sent.Single().Data)));
        }

        [Fact]
        public async Task Restful_requests_build_their_url_and_form()
        {
            var url = await Executor(200, "{\"url\": \"http://127.0.0.1/login?a=1\"}")
                .Execute(new GetThirdOauthRequestUrlRequest("http://127.0.0.1/auth", ThirdOauthType.WeChat));
            Assert.Equal("http://127.0.0.1/login?a=1", url.Url);
            // The provider is sent as a lowercase query value on the base URL plus
            // /third-login-url.
            Assert.Equal("http://127.0.0.1/auth/third-login-url?provider=wechat", sent.Single().Uri.ToString());
            Assert.Equal(HttpMethod.Get, sent.Single().Method);

            sent.Clear();
            var failure = await Assert.ThrowsAsync<AuthFailedException>(() =>
                Executor(401, "bad code").Execute(new TokenRequest("http://127.0.0.1/auth", new QuickLogin())));
            // A 401 reply to the token request becomes AuthFailedException, with the raw body text
            // as its message.
            Assert.Equal(ErrorReason.ThirdAuthFailed, failure.Error);
            Assert.Equal("bad code", failure.Message);
            Assert.Equal("http://127.0.0.1/auth/lin-quick", sent.Single().Uri.ToString());
            Assert.Equal("application/x-www-form-urlencoded", Header("Content-Type"));
            Assert.Equal("code=abc&device=d1", Encoding.UTF8.GetString(sent.Single().Data));
        }

        [Fact]
        public async Task An_error_response_becomes_ErrorRespException()
        {
            var request = new PropGenerateRequest(new Uri("http://127.0.0.1/pull"), "bob", "seed-1", null, "tok", AcceptType.Edn);

            var refused = await Assert.ThrowsAsync<ErrorRespException>(() =>
                Executor(400, "{:errorTip \"not enough coins\", :errorMsg \"balance\"}").Execute(request));
            Assert.Equal(400, refused.statusCode);
            // When the body is readable EDN, the message is exactly the :errorTip value.
            Assert.Equal("not enough coins", refused.Message);

            var unreadable = await Assert.ThrowsAsync<ErrorRespException>(() => Executor(404, "{:errorTip").Execute(request));
            // When the body cannot be parsed, the message is instead built from the status code.
            Assert.Equal("404错误", unreadable.Message);

            var broken = await Assert.ThrowsAsync<ErrorRespException>(() => Executor(502, null).Execute(request));
            // A 502 with no body sets HasServerError, and its message also carries the status
            // code.
            Assert.True(broken.HasServerError);
            Assert.Equal("服务器502异常", broken.Message);
        }
    }
}
