/*
 * Runs one pass over the OBSWebSokcet client: it connects, waits for the onConnected callback,
 * then queries and changes scenes, inputs, transitions, filters, scene items and outputs, printing
 * each result, and disconnects. The callbacks set first only print, except onConnected, which sets
 * the event Main waits on, so no request goes out before that callback has fired. The scene item
 * list built in the scene section is reused by the input, filter and scene item sections. The
 * program scene and transition are switched back after being changed, while text settings and
 * filter states keep the values set here.
 */
using System;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using OBSWSNeo;

namespace OBSWSNeoExample
{
    /// <summary>
    /// Goes once through each part of OBSWebSokcet against an OBS websocket server (protocol 5).
    /// Usage: Example.exe ws://127.0.0.1:4455 password
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // args[0] is required; with a single argument the password is empty.
            var obs = new OBSWebSokcet { Address = args[0], Password = args.Length > 1 ? args[1] : "" };
            // A ManualResetEventSlim stays set once set, so the Wait below returns even if
            // onConnected ran before it.
            var identified = new ManualResetEventSlim();
            obs.onConnected = () => { Console.WriteLine("onConnected"); identified.Set(); };
            obs.onDisconnected = () => Console.WriteLine("onDisconnected");
            obs.onGetSceneList = list => Console.WriteLine("onGetSceneList: " + string.Join(", ", list));
            obs.onGetSourceList = (scene, list) => Console.WriteLine("onGetSourceList: " + scene + " has " + list.Count + " item(s)");
            obs.onSceneTransitionEnded = name => Console.WriteLine("onSceneTransitionEnded: " + name);
            obs.onStreamingStateChanged = state => Console.WriteLine("onStreamingStateChanged: " + state);
            obs.onGetRecordDirectory = (requestId, directory) => Console.WriteLine("onGetRecordDirectory: " + directory);

            // Connect and identify
            obs.Connect().Wait();
            // Gives exit code 1 when onConnected has not fired within 5000 ms.
            if (!identified.Wait(5000))
            {
                Console.WriteLine("Not identified: check the address and the password.");
                return 1;
            }

            // Scenes
            var scenes = obs.GetSceneList();
            // Pairs each item with its scene so later sections know where it sits; ToList calls
            // GetSceneItemList once per scene instead of on every enumeration.
            var items = scenes.SelectMany(scene => obs.GetSceneItemList(scene).Select(item => new { Scene = scene, Item = item })).ToList();
            foreach (var entry in items)
            {
                Console.WriteLine("  " + entry.Scene + ": " + entry.Item.SourceName + " (" + entry.Item.SourceType + ")");
            }
            string program = obs.GetCurrentProgramScene();
            // Picks the first scene that is not the program scene so the switch below is visible:
            // with scenes A and B and program A, other is B; with a single scene it falls back to
            // the program scene itself.
            string other = scenes.FirstOrDefault(scene => scene != program) ?? program;
            Console.WriteLine("GetCurrentProgramScene: " + program);
            // SetCurrentScene then SetCurrentProgramScene switch away and back, so the program
            // scene ends as it began.
            obs.SetCurrentScene(other);
            Console.WriteLine("SetCurrentScene(" + other + ") -> " + obs.GetCurrentProgramScene());
            obs.SetCurrentProgramScene(program);
            Console.WriteLine("SetCurrentProgramScene(" + program + ") -> " + obs.GetCurrentProgramScene());
            obs.SetPreviewScene(other);
            obs.SetCurrentPreviewScene(program);
            Console.WriteLine("SetPreviewScene(" + other + "), SetCurrentPreviewScene(" + program + ") sent");
            Console.WriteLine("GetStudioModeEnabled: " + obs.GetStudioModeEnabled());

            // Inputs
            string text = Find(items.Select(i => i.Item), "text");
            obs.SendTextData(text, "Hello from OBSWSNeo " + DateTime.Now.ToString("T"));
            // Each write is checked by reading the input's settings back and printing their text
            // key.
            Console.WriteLine("SendTextData(" + text + ") -> " + obs.GetInputSettings(text)["text"]);
            obs.SendSetting(text, new JObject { ["text"] = "SendSetting" });
            Console.WriteLine("SendSetting(" + text + ") -> " + obs.GetInputSettings(text)["text"]);
            obs.SetInputSettings(text, new JObject { ["text"] = "SetInputSettings" });
            Console.WriteLine("GetInputSettings(" + text + "): " + obs.GetInputSettings(text).ToString(Newtonsoft.Json.Formatting.None));
            string media = Find(items.Select(i => i.Item), "ffmpeg");
            obs.SetMediaInputCursor(media, 1500);
            Console.WriteLine("SetMediaInputCursor(" + media + ", 1500) sent");

            // Transitions
            var transitions = obs.GetSceneTransitionList();
            Console.WriteLine("GetSceneTransitionList: " + string.Join(", ", transitions));
            string transition = obs.GetCurrentSceneTransition();
            // Same choice as for scenes: a transition other than the current one, or the current
            // one when it is alone; the last call of this section puts the original back.
            string next = transitions.FirstOrDefault(t => t != transition) ?? transition;
            obs.SetCurrentSceneTransition(next);
            Console.WriteLine("SetCurrentSceneTransition(" + next + ") -> " + obs.GetCurrentSceneTransition());
            obs.SetCurrentSceneTransition(transition);

            // Filters and scene items
            foreach (var entry in items)
            {
                foreach (string filter in obs.GetSourceFilterList(entry.Item.SourceName).ToList())
                {
                    obs.SetSourceFilterEnabled(entry.Item.SourceName, filter, true);
                    Console.WriteLine("GetSourceFilterList(" + entry.Item.SourceName + "): " + filter + ", SetSourceFilterEnabled(true) sent");
                }
            }
            // items[0] needs at least one scene item in some scene, otherwise this line throws.
            var first = items[0];
            int id = obs.GetSceneItemId(first.Scene, first.Item.SourceName);
            Console.WriteLine("GetSceneItemId(" + first.Scene + ", " + first.Item.SourceName + "): " + id);
            // Disabling then enabling leaves the item enabled, even if it started disabled.
            obs.SetSceneItemEnabled(first.Scene, id, false);
            obs.SetSceneItemEnabled(first.Scene, id, true);
            Console.WriteLine("SetSceneItemEnabled(" + id + ", false then true) sent");

            // Outputs
            Console.WriteLine("GetReplayBufferStatus: " + obs.GetReplayBufferStatus());
            obs.StartReplayBuffer();
            Console.WriteLine("StartReplayBuffer -> " + obs.GetReplayBufferStatus());
            // SaveReplayBuffer sits between start and stop because saving needs a running replay
            // buffer.
            obs.SaveReplayBuffer();
            obs.StopReplayBuffer();
            Console.WriteLine("SaveReplayBuffer, StopReplayBuffer -> " + obs.GetReplayBufferStatus());
            obs.StartStream();
            // The caption is sent while the stream is running, between StartStream and StopStream.
            obs.SendCaptionData("Caption from OBSWSNeo");
            obs.StopStream();
            Console.WriteLine("StartStream, SendCaptionData, StopStream sent");
            Console.WriteLine("GetRecordDirectory: " + obs.GetRecordDirectory());

            // Raw requests
            Console.WriteLine("SendRequest(GetSceneList): " + obs.SendRequest("GetSceneList"));

            // The pauses give callbacks that are still arriving time to print before Disconnect
            // and before the process exits.
            Thread.Sleep(500);
            obs.Disconnect();
            Thread.Sleep(500);
            return 0;
        }

        static string Find(System.Collections.Generic.IEnumerable<OBSWebSokcet.SourceItem> items, string kind)
        {
            return items.First(item => (item.SourceType ?? "").Contains(kind)).SourceName;
        }
    }
}
