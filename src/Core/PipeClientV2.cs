/*
 * Sends one message per call over a local named pipe as UTF-8 JSON. Each call opens a fresh
 * write-only connection and disposes it afterwards. It returns false when no server accepts the
 * connection in time.
 */
using System;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;
using IXVEVO.Omen.Core.Common.Extensions;
using Newtonsoft.Json;

namespace IXVEVO.Omen.Core.Common.PipeUtility
{
    public class PipeClientV2
    {
        private readonly string _pipeName;

        public PipeClientV2(string pipeName)
        {
            _pipeName = pipeName;
        }

        public async Task<bool> SendMsgAsync(PerseusRevMsg message, int timeout)
        {
            using (var pipe = new NamedPipeClientStream(".", _pipeName, PipeDirection.Out, PipeOptions.Asynchronous))
            {
                try
                {
                    // timeout is in milliseconds; only a timeout is caught, so other connection or
                    // write failures reach the caller.
                    await pipe.ConnectAsync(timeout);
                }
                catch (TimeoutException)
                {
                    this.LogError($"PipeClientV2 [{_pipeName}] timeout [{message.SendParameter}]");
                    return false;
                }

                byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message));
                await pipe.WriteAsync(data, 0, data.Length);
                return true;
            }
        }
    }
}
