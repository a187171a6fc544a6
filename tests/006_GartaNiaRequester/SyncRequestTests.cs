using System;
using GartaNia.Requester.Programs;
using RequesterServer;
using Xunit;

namespace Enterprise.Tests.Requester
{
    public sealed class ServerFixture : IDisposable
    {
        public readonly ProgramsServer Server = new ProgramsServer(0);

        public ServerFixture()
        {
            Server.Start();
            Environment.SetEnvironmentVariable("GARTANIA_REQUESTER_PORT", Server.Port.ToString());
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    public class SyncRequestTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public SyncRequestTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void BatchAnswersItsOutput()
        {
            using (var factory = RequestsFactory.GetInstance())
            using (var request = factory.GetSyncMGRequest("GSTEST", "BATCH"))
            {
                request.AddArgument(0);
                request.AddArgument(true);
                request.Execute();
                Assert.Equal("BATCH ran with 2 argument(s): 0, True", request.GetOutput());
            }
        }

        [Fact]
        public void ByRefArgumentsComeBackChanged()
        {
            var when = new DateTime(2020, 2, 28, 23, 30, 15);
            using (var factory = RequestsFactory.GetInstance())
            using (var request = factory.GetSyncMGRequest("gstest", "byref"))
            {
                request.AddArgument("String1", EArgType.ALPHA);
                request.AddArgument(1234L);
                request.AddArgument("UniString", EArgType.UNICODE);
                request.AddArgument(12.3);
                request.AddArgument(true);
                request.AddArgument(when, EArgType.DATE);
                request.AddArgument(when, EArgType.TIME);
                request.Execute();

                Assert.Equal("alpha:String1", request.GetReturnedArgument(0));
                Assert.Equal(1235, (int)request.GetReturnedArgument(1));
                Assert.Equal("unicode:UniString", request.GetReturnedArgument(2));
                Assert.Equal(12.3 * 2, (double)request.GetReturnedArgument(3));
                Assert.False((bool)request.GetReturnedArgument(4));
                Assert.Equal(new DateTime(2020, 2, 29), request.GetReturnedArgument(5));
                Assert.Equal(new TimeSpan(0, 30, 15), ((DateTime)request.GetReturnedArgument(6)).TimeOfDay);
            }
        }

        [Fact]
        public void UnknownProgramOrServerIsRequestException()
        {
            using (var factory = RequestsFactory.GetInstance())
            using (var request = factory.GetSyncMGRequest("GSTEST", "NOSUCH"))
            {
                var ex = Assert.Throws<RequestException>(() => request.Execute());
                Assert.Contains("NOSUCH", ex.Message);
            }

            var stopped = new ProgramsServer(0);
            stopped.Start();
            stopped.Stop();
            Environment.SetEnvironmentVariable("GARTANIA_REQUESTER_PORT", stopped.Port.ToString());
            try
            {
                using (var factory = RequestsFactory.GetInstance())
                using (var request = factory.GetSyncMGRequest("GSTEST", "BATCH"))
                {
                    Assert.Throws<RequestException>(() => request.Execute());
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("GARTANIA_REQUESTER_PORT", _fixture.Server.Port.ToString());
            }
        }
    }
}
