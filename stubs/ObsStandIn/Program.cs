// Stand-in for OBS Studio's websocket server (protocol 5), which is a host program: it answers
// the requests OBSWSNeo sends from the state in state.json (or the file given after the port),
// changes that state on Set, Start, Stop and Save requests, and prints a line per request and per
// change. "close" on standard input closes every client's connection, as OBS does when its
// server restarts. Usage: ObsStandIn <port> [state.json]
using System.Net;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

int port = args.Length > 0 ? int.Parse(args[0]) : 4455;
string statePath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "state.json");
JsonObject state = JsonNode.Parse(File.ReadAllText(statePath))!.AsObject();
var clients = new List<WebSocket>();
var gate = new object();
var readable = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Print($"listening on ws://127.0.0.1:{port}/");
new Thread(ReadCommands) { IsBackground = true }.Start();
while (true)
{
    var context = await listener.GetContextAsync();
    if (context.Request.IsWebSocketRequest)
    {
        _ = Task.Run(() => Serve(context));
    }
    else
    {
        context.Response.StatusCode = 400;
        context.Response.Close();
    }
}

void Print(string line)
{
    Console.WriteLine(line);
    Console.Out.Flush();
}

void ReadCommands()
{
    string? line;
    while ((line = Console.ReadLine()) != null)
    {
        if (line.Trim() != "close") continue;
        lock (gate)
        {
            Print($"closing {clients.Count} connection(s)");
            foreach (var ws in clients)
            {
                ws.CloseOutputAsync(WebSocketCloseStatus.EndpointUnavailable, "Server stopping.", default).Wait();
            }
        }
    }
}

async Task Serve(HttpListenerContext context)
{
    WebSocket ws = (await context.AcceptWebSocketAsync(null)).WebSocket;
    string password = (string?)state["password"] ?? "";
    string salt = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
    string challenge = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
    var hello = new JsonObject { ["obsWebSocketVersion"] = "5.0.0", ["rpcVersion"] = 1 };
    if (password != "")
    {
        hello["authentication"] = new JsonObject { ["challenge"] = challenge, ["salt"] = salt };
    }
    Print("client connected");
    Send(ws, 0, hello);
    try
    {
        string? text;
        while ((text = await Receive(ws)) != null)
        {
            JsonNode message = JsonNode.Parse(text)!;
            var d = message["d"] as JsonObject ?? new JsonObject();
            switch ((int)message["op"]!)
            {
                case 1:
                    if (password != "" && (string?)d["authentication"] != Secret(password, salt, challenge))
                    {
                        Print("identify refused: wrong password");
                        await ws.CloseOutputAsync((WebSocketCloseStatus)4009, "Authentication failed.", default);
                        return;
                    }
                    // Identify's rpcVersion and eventSubscriptions are not read in this stub; OBS
                    // checks the version and sends each client only the events it subscribed to,
                    // while here every identified client gets every event.
                    lock (gate) clients.Add(ws);
                    Print("client identified");
                    Send(ws, 2, new JsonObject { ["negotiatedRpcVersion"] = 1 });
                    break;
                // Requests are answered here even from a client that has not identified, and other
                // op codes, including 8 for request batches, are ignored; OBS closes an
                // unidentified client's connection with code 4007 and answers batches with op 9.
                case 6:
                    Answer(ws, d);
                    break;
            }
        }
        await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", default);
    }
    catch (Exception e)
    {
        Print("client dropped: " + e.Message);
    }
    finally
    {
        lock (gate) clients.Remove(ws);
        Print("client disconnected");
        ws.Dispose();
    }
}

static string Secret(string password, string salt, string challenge)
{
    string first = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(password + salt)));
    return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(first + challenge)));
}

static async Task<string?> Receive(WebSocket ws)
{
    var buffer = new byte[8192];
    var message = new MemoryStream();
    WebSocketReceiveResult result;
    do
    {
        result = await ws.ReceiveAsync(buffer, default);
        if (result.MessageType == WebSocketMessageType.Close) return null;
        message.Write(buffer, 0, result.Count);
    } while (!result.EndOfMessage);
    return Encoding.UTF8.GetString(message.ToArray());
}

void Send(WebSocket ws, int op, JsonObject d)
{
    byte[] data = Encoding.UTF8.GetBytes(new JsonObject { ["op"] = op, ["d"] = d }.ToJsonString());
    lock (ws)
    {
        ws.SendAsync(data, WebSocketMessageType.Text, true, default).Wait();
    }
}

void Answer(WebSocket ws, JsonObject d)
{
    string type = (string?)d["requestType"] ?? "";
    var data = d["requestData"] as JsonObject ?? new JsonObject();
    var events = new List<(string, JsonObject)>();
    var status = new JsonObject { ["result"] = true, ["code"] = 100 };
    JsonObject? response = null;
    lock (gate)
    {
        Print($"request {type} {data.ToJsonString(readable)}");
        try
        {
            response = Handle(type, data, events);
        }
        catch (RequestFailed e)
        {
            status = new JsonObject { ["result"] = false, ["code"] = e.Code, ["comment"] = e.Message };
            Print($"  refused {e.Code}: {e.Message}");
        }
    }
    var reply = new JsonObject { ["requestType"] = type, ["requestId"] = (string?)d["requestId"], ["requestStatus"] = status };
    if (response != null) reply["responseData"] = response;
    Send(ws, 7, reply);
    foreach (var (eventType, eventData) in events)
    {
        Print($"event {eventType} {eventData.ToJsonString(readable)}");
        List<WebSocket> targets;
        lock (gate) targets = new List<WebSocket>(clients);
        foreach (var client in targets)
        {
            Send(client, 5, new JsonObject { ["eventType"] = eventType, ["eventData"] = eventData });
        }
    }
}

JsonObject? Handle(string type, JsonObject data, List<(string, JsonObject)> events)
{
    switch (type)
    {
        case "GetSceneList":
            var scenes = new JsonArray();
            foreach (var scene in Scenes()) scenes.Add(new JsonObject { ["sceneName"] = (string?)scene["sceneName"] });
            return new JsonObject
            {
                ["currentProgramSceneName"] = (string?)state["currentProgramSceneName"],
                ["currentPreviewSceneName"] = (string?)state["currentPreviewSceneName"],
                ["scenes"] = scenes,
            };
        case "GetSceneItemList":
            return new JsonObject { ["sceneItems"] = Scene(data)["sceneItems"]!.DeepClone() };
        case "GetSceneItemId":
            return new JsonObject { ["sceneItemId"] = (int)SceneItem(Scene(data), item => (string?)item["sourceName"] == Field(data, "sourceName"))["sceneItemId"]! };
        case "SetSceneItemEnabled":
            int id = (int)(data["sceneItemId"] ?? throw new RequestFailed(300, "sceneItemId missing"));
            Change(SceneItem(Scene(data), item => (int)item["sceneItemId"]! == id), "sceneItemEnabled", data["sceneItemEnabled"]);
            return null;
        case "GetInputSettings":
            return new JsonObject { ["inputSettings"] = Input(data).DeepClone(), ["inputKind"] = InputKind(Field(data, "inputName")) };
        case "SetInputSettings":
            var input = Input(data);
            if (data["overlay"] is JsonValue overlay && !(bool)overlay) input.Clear();
            foreach (var setting in data["inputSettings"]!.AsObject()) Change(input, setting.Key, setting.Value);
            return null;
        case "SetMediaInputCursor":
            Input(data);
            Change(state["mediaCursor"]!.AsObject(), Field(data, "inputName"), data["mediaCursor"]);
            return null;
        case "GetSourceFilterList":
            return new JsonObject { ["filters"] = Filters(data).DeepClone() };
        case "SetSourceFilterEnabled":
            string filterName = Field(data, "filterName");
            var filter = Filters(data).Select(f => f!.AsObject()).FirstOrDefault(f => (string?)f["filterName"] == filterName)
                ?? throw new RequestFailed(600, "No filter " + filterName);
            Change(filter, "filterEnabled", data["filterEnabled"]);
            return null;
        case "GetSceneTransitionList":
            var transitions = new JsonArray();
            foreach (var name in state["transitions"]!.AsArray()) transitions.Add(new JsonObject { ["transitionName"] = (string?)name });
            return new JsonObject { ["currentSceneTransitionName"] = (string?)state["currentSceneTransitionName"], ["transitions"] = transitions };
        case "GetCurrentSceneTransition":
            return new JsonObject { ["transitionName"] = (string?)state["currentSceneTransitionName"] };
        case "SetCurrentSceneTransition":
            string transition = Field(data, "transitionName");
            if (!state["transitions"]!.AsArray().Any(t => (string?)t == transition)) throw new RequestFailed(600, "No transition " + transition);
            Change(state, "currentSceneTransitionName", transition);
            return null;
        case "GetCurrentProgramScene":
            return new JsonObject { ["currentProgramSceneName"] = (string?)state["currentProgramSceneName"] };
        case "SetCurrentProgramScene":
            Change(state, "currentProgramSceneName", (string?)Scene(data)["sceneName"]);
            // Only SceneTransitionEnded is queued in this stub; OBS also sends events such as
            // CurrentProgramSceneChanged and SceneTransitionStarted when the program scene
            // changes.
            events.Add(("SceneTransitionEnded", new JsonObject { ["transitionName"] = (string?)state["currentSceneTransitionName"] }));
            return null;
        // Studio mode is not checked in this stub; OBS refuses SetCurrentPreviewScene with code
        // 506 when studio mode is off.
        case "SetCurrentPreviewScene":
            Change(state, "currentPreviewSceneName", (string?)Scene(data)["sceneName"]);
            return null;
        case "GetStudioModeEnabled":
            return new JsonObject { ["studioModeEnabled"] = (bool)state["studioModeEnabled"]! };
        case "GetReplayBufferStatus":
            return new JsonObject { ["outputActive"] = (bool)state["replayBufferActive"]! };
        case "StartReplayBuffer":
        case "StopReplayBuffer":
            // No ReplayBufferStateChanged event is queued here, unlike OBS, which reports each
            // replay buffer state change.
            Output("replayBufferActive", type == "StartReplayBuffer");
            return null;
        case "SaveReplayBuffer":
            if (!(bool)state["replayBufferActive"]!) throw new RequestFailed(501, "Replay buffer not active");
            Change(state, "replayBufferSaved", (int)state["replayBufferSaved"]! + 1);
            return null;
        case "StartStream":
        case "StopStream":
            bool start = type == "StartStream";
            Output("streamActive", start);
            // A single StreamStateChanged event with the final state is sent here; OBS also sends
            // the STARTING and STOPPING states before it.
            events.Add(("StreamStateChanged", new JsonObject { ["outputActive"] = start, ["outputState"] = start ? "OBS_WEBSOCKET_OUTPUT_STARTED" : "OBS_WEBSOCKET_OUTPUT_STOPPED" }));
            return null;
        case "SendStreamCaption":
            if (!(bool)state["streamActive"]!) throw new RequestFailed(501, "Stream not active");
            Change(state, "streamCaption", Field(data, "captionText"));
            return null;
        case "GetRecordDirectory":
            return new JsonObject { ["recordDirectory"] = (string?)state["recordDirectory"] };
        default:
            throw new RequestFailed(204, "Unknown request type " + type);
    }
}

void Change(JsonObject target, string key, JsonNode? value)
{
    target[key] = value?.DeepClone();
    Print($"  changed {target.GetPath()}.{key} = {target[key]?.ToJsonString(readable)}");
}

void Output(string key, bool active)
{
    if ((bool)state[key]! == active) throw new RequestFailed(active ? 500 : 501, active ? "Output already active" : "Output not active");
    Change(state, key, active);
}

string Field(JsonObject data, string key)
{
    return (string?)data[key] ?? throw new RequestFailed(300, key + " missing");
}

IEnumerable<JsonObject> Scenes()
{
    return state["scenes"]!.AsArray().Select(s => s!.AsObject());
}

JsonObject Scene(JsonObject data)
{
    string name = Field(data, "sceneName");
    return Scenes().FirstOrDefault(s => (string?)s["sceneName"] == name) ?? throw new RequestFailed(600, "No scene " + name);
}

JsonObject SceneItem(JsonObject scene, Func<JsonObject, bool> match)
{
    return scene["sceneItems"]!.AsArray().Select(i => i!.AsObject()).FirstOrDefault(match) ?? throw new RequestFailed(600, "No such scene item");
}

JsonObject Input(JsonObject data)
{
    string name = Field(data, "inputName");
    return state["inputs"]![name]?.AsObject() ?? throw new RequestFailed(600, "No input " + name);
}

string? InputKind(string name)
{
    return Scenes().SelectMany(s => s["sceneItems"]!.AsArray()).Where(i => (string?)i!["sourceName"] == name).Select(i => (string?)i!["inputKind"]).FirstOrDefault();
}

JsonArray Filters(JsonObject data)
{
    string name = Field(data, "sourceName");
    if (state["inputs"]![name] == null && !Scenes().Any(s => (string?)s["sceneName"] == name)) throw new RequestFailed(600, "No source " + name);
    return state["filters"]![name]?.AsArray() ?? new JsonArray();
}

class RequestFailed(int code, string message) : Exception(message)
{
    public int Code { get; } = code;
}
