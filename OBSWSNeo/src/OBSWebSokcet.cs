/*
 * A client for a JSON-over-WebSocket control protocol that connects, identifies with a hashed
 * password, sends requests, and turns replies and events into cached values and callbacks. Connect
 * replaces the static socket and starts a background receive thread. That thread reassembles text
 * messages and passes each one to WSocket_MessageReceived, which dispatches on the numeric op
 * field. Requests go through SendRequest, which tags each with a new GUID, records its type in
 * RequestSourceID and queues it through Send; Send drains the queue while the socket is open. The
 * blocking getters reset a per-request ManualResetEventSlim, send, wait up to five seconds for the
 * reply handler to store a field and set the event, and then return that field. Callbacks raised
 * from incoming messages run on the receive thread, and onConnected fires only when an op 2
 * message arrives.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace OBSWSNeo
{
    public class OBSWebSokcet : IDisposable
    {
        /// <summary>
        /// Holds one entry of a GetSceneItemList reply. SourceType is read from inputKind and
        /// SourceName from sourceName, so either becomes null when the reply lacks that key,
        /// despite the empty-string defaults.
        /// </summary>
        public class SourceItem
        {
            public string SourceType = "";
            public string SourceName = "";
        }
        #region イベント
        public delegate void onConnectedEvent();
        /// <summary>
        /// Raised on the receive thread when an op 2 message arrives, which comes after the
        /// identify message, not when the socket opens.
        /// </summary>
        public onConnectedEvent onConnected;
        public delegate void onDisconnectedEvent();
        /// <summary>
        /// Raised by Disconnect, which the receive thread also calls when a close frame arrives. It
        /// fires even when no socket exists.
        /// </summary>
        public onDisconnectedEvent onDisconnected;
        public delegate void onGetSceneListEvent(List<string> ItemList);
        /// <summary>
        /// Receives the same list instance that is stored in SceneList and returned by
        /// GetSceneList.
        /// </summary>
        public onGetSceneListEvent onGetSceneList;
        public delegate void onGetSourceListEvent(string Scene, List<SourceItem> ItemList);
        /// <summary>
        /// The scene name comes from RequestSourceData for the reply's requestId, or is empty when
        /// there is no entry. The list is the reply's own list, separate from the copy that
        /// GetSceneItemList returns.
        /// </summary>
        public onGetSourceListEvent onGetSourceList;
        public delegate void onSceneTransitionEndedEvent(string transitionName);
        public onSceneTransitionEndedEvent onSceneTransitionEnded;
        public delegate void onStreamingStateChangedEvent(string Status);
        /// <summary>
        /// Gets the outputState string of a StreamStateChanged event. If eventData is missing, the
        /// call throws, and the exception is caught and written to the console.
        /// </summary>
        public onStreamingStateChangedEvent onStreamingStateChanged;
        public delegate void onGetRecordDirectoryEvent(string requestID, string recordDirectory);
        /// <summary>
        /// Gets the reply's requestId and the directory text, after the waiter in
        /// GetRecordDirectory has already been released.
        /// </summary>
        public onGetRecordDirectoryEvent onGetRecordDirectory;


        #endregion

        #region プロパティー
        /// <summary>
        /// Parsed with new Uri in Connect, so it must be an absolute URI; otherwise the exception
        /// is printed and passed to the caller.
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// Used only when the server's hello carries an authentication block. A null password adds
        /// nothing when it is concatenated with the salt.
        /// </summary>
        public string Password { get; set; }
        #endregion

        /// <summary>
        /// Reads the static socket, so it reports the connection last made by any instance.
        /// </summary>
        public bool isConnected { get { return wSocket == null ? false : wSocket.State == WebSocketState.Open; } }
        private bool _isdisposed = false;
        public bool isDisposed { get { return _isdisposed; } }
        /// <summary>
        /// Five seconds: the longest a send waits on SendAsync and the longest each getter waits
        /// for its reply.
        /// </summary>
        TimeSpan WS_TIMEOUT = new TimeSpan(0, 0, 5);
        /// <summary>
        /// Messages waiting to go out. Send appends to it and drains it in order while the socket
        /// is open, and Connect and Disconnect empty it.
        /// </summary>
        private readonly List<string> sendDataList = new List<string>();
        /// <summary>
        /// A reentrant Monitor lock. SendRequest and the identify path take it and then call Send,
        /// which takes it again on the same thread without blocking.
        /// </summary>
        private readonly object sendDataListSyncObject = new object();
        /// <summary>
        /// Static, so all instances share one socket: Connect or Dispose on any instance replaces
        /// or ends the connection used by all of them.
        /// </summary>
        static ClientWebSocket wSocket;
        private Thread receiveThread;
        /// <summary>
        /// Volatile so the receive thread sees a stop request made on another thread by Dispose, a
        /// failed connect, a disposed socket during send, or the finalizer.
        /// </summary>
        private volatile bool abortReceiveThread = false;

        /// <summary>
        /// Maps requestId to the scene name of a pending GetSceneItemList request, so the reply can
        /// tell onGetSourceList which scene it lists.
        /// </summary>
        public ConcurrentDictionary<string, string> RequestSourceData = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Maps requestId to request type for each request sent and not yet answered. The op 6
        /// branch of the message handler looks types up here.
        /// </summary>
        public ConcurrentDictionary<string, string> RequestSourceID = new ConcurrentDictionary<string, string>();

        // RecordDirectory
        private ManualResetEventSlim stayGetRecordDirectory = new ManualResetEventSlim();
        /// <summary>
        /// Each event and field pair below works the same way: the getter resets the event, sends,
        /// and waits; the op 7 handler writes the field and sets the event; the getter returns the
        /// field. Fields keep their last value, so a timeout yields the previous result. Replies
        /// are matched by requestType, so any reply of that type releases the wait.
        /// </summary>
        private string RecordDirectory = "";

        // InputSettings
        private ManualResetEventSlim stayGetInputSettings = new ManualResetEventSlim();
        private JObject InputSettings = new JObject();

        // GetSceneItemId
        private ManualResetEventSlim stayGetSceneItemId = new ManualResetEventSlim();
        /// <summary>
        /// Starts at -1, the same value the op 6 branch stores when it releases the waiter.
        /// </summary>
        private int SceneItemId = -1;

        // SceneList
        private ManualResetEventSlim stayGetSceneList = new ManualResetEventSlim();
        List<string> SceneList = new List<string>();

        // SourceItemList
        private ManualResetEventSlim stayGetSceneItemList = new ManualResetEventSlim();
        private List<SourceItem> sceneItemList = new List<SourceItem>();


        // TransitionList
        private ManualResetEventSlim stayGetSceneTransitionList = new ManualResetEventSlim();
        private List<string> listTransitions = new List<string>();

        // ReplayBufferStatus
        private ManualResetEventSlim stayGetReplayBufferStatus = new ManualResetEventSlim();
        /// <summary>
        /// The outputActive value from the latest GetReplayBufferStatus reply, false until one
        /// arrives.
        /// </summary>
        bool outputActive = false;

        // StudioMode
        private ManualResetEventSlim stayGetStudioModeEnabled = new ManualResetEventSlim();
        bool studioModeEnabled = false;

        // SourceFilterList
        private ManualResetEventSlim stayGetSourceFilterList = new ManualResetEventSlim();
        private List<string> sourceFilterList = new List<string>();

        // CurrentProgramScene
        private ManualResetEventSlim stayGetCurrentProgramScene = new ManualResetEventSlim();
        /// <summary>
        /// Empty until a reply arrives; the op 6 branch sets it to null instead.
        /// </summary>
        private string currentProgramScene = "";

        // CurrentSceneTransition
        private ManualResetEventSlim stayGetCurrentSceneTransition = new ManualResetEventSlim();
        private string currentSceneTransition = "";

        /// <summary>
        /// Only ever holds CancellationToken.None, so the connect, receive and send calls made with
        /// it can't be cancelled. The send timeout comes from Wait instead.
        /// </summary>
        private CancellationToken cancellationToken;
        public OBSWebSokcet()
        {
        }
        /// <summary>
        /// Only flags the receive loop to stop; it neither closes nor disposes the socket.
        /// </summary>
        ~OBSWebSokcet()
        {
            abortReceiveThread = true;
        }

        /// <summary>
        /// Disposes the shared socket without a close handshake and sets it to null, which also
        /// ends the receive loop through its null check. onDisconnected is not raised here, and
        /// exceptions are swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _isdisposed = true;
                abortReceiveThread = true;
                if (wSocket != null)
                {
                    wSocket.Dispose();
                }
                wSocket = null;

            }
            catch { }
        }
        /// <summary>
        /// Runs on the thread that Connect starts. Each pass blocks on ReceiveAsync, gathers the
        /// frames of one text message into a fresh buffer, and hands the decoded string to
        /// WSocket_MessageReceived on this thread. Callbacks raised by messages therefore run here,
        /// and a slow callback delays the next receive. Binary messages are dropped, and a close
        /// frame calls Disconnect and ends the loop. An exception in a pass is swallowed and the
        /// loop tries again.
        /// </summary>
        private void loop()
        {
            cancellationToken = CancellationToken.None;

            // The receive thread ends when abortReceiveThread is set, the shared socket becomes
            // null, for example after Dispose, or a later Connect has started another thread.
            while (abortReceiveThread == false && wSocket != null && receiveThread == Thread.CurrentThread)
            {
                try
                {
                    if (abortReceiveThread) { break; }
                    // Connect starts this thread before ConnectAsync finishes, so the loop polls
                    // every 100 ms until the socket is open.
                    if (wSocket?.State != WebSocketState.Open)
                    {
                        Thread.Sleep(100);
                        continue;
                    }

                    // 10 * 1024 * 1000 = 10,240,000 bytes, allocated anew for each message.
                    byte[] recvBuff = new byte[10 * 1024 * 1000];
                    var buffer = new ArraySegment<byte>(recvBuff);
                    Array.Clear(recvBuff, 0, recvBuff.Length);

                    // Blocks this dedicated thread until a frame arrives, so the task is waited on
                    // synchronously rather than awaited.
                    var recvMessage = wSocket?.ReceiveAsync(buffer, cancellationToken).ConfigureAwait(false).GetAwaiter().GetResult();



                    if (recvMessage.MessageType == WebSocketMessageType.Close)
                    {
                        Disconnect();
                        break;
                    }
                    else if (recvMessage.MessageType != WebSocketMessageType.Binary)
                    {
                        // Number of bytes received so far for this message; each later frame is
                        // written just after them.
                        int count = recvMessage.Count;

                        // 終わるまで受け取り続ける
                        while (!recvMessage.EndOfMessage)
                        {
                            // Once the buffer holds 10,240,000 bytes, no more frames are read for
                            // this message and what has arrived is handed on.
                            if (count >= recvBuff.Length)
                            {
                                break;
                            }

                            buffer = new ArraySegment<byte>(recvBuff, count, recvBuff.Length - count);
                            recvMessage = wSocket?.ReceiveAsync(buffer, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
                            count += recvMessage.Count;
                        }

                        // メッセージの受信完了
                        try
                        {
                            // Exceptions from decoding or from the handler are dropped here, so
                            // one bad message does not end the loop.
                            WSocket_MessageReceived(this, Encoding.UTF8.GetString(recvBuff).Substring(0, count));
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Queues Data, then drains the queue on the calling thread while the socket stays open,
        /// sending messages in queued order. If the socket is not open, the message stays queued
        /// and goes out on a later Send made while connected, unless Connect or Disconnect clears
        /// the queue first. A failed send stops the drain, and the rest wait for the next call.
        /// </summary>
        public void Send(string Data)
        {
            sendDataList.Add(Data);
            // Checked again after each message, so a connection that drops mid-drain leaves the
            // remaining messages queued.
            while (sendDataList.Count > 0 && isConnected)
            {
                string stackRequest = null;
                // Remove drops the first entry equal to the head, which is the head itself; equal
                // messages further back stay queued.
                lock (sendDataListSyncObject)
                {
                    stackRequest = sendDataList[0];
                    sendDataList.Remove(stackRequest);
                }
                if (stackRequest != null && wSocket != null && wSocket.State == WebSocketState.Open)
                {

                    try
                    {
                        var buffer = new ArraySegment<byte>(Encoding.UTF8.GetBytes(stackRequest));
                        // Wait returns false after five seconds without throwing, so a slow send
                        // does not stop the drain. An ObjectDisposedException thrown synchronously
                        // by SendAsync reaches the first catch. A faulted task makes Wait throw
                        // AggregateException, which reaches the second.
                        wSocket?.SendAsync(buffer, WebSocketMessageType.Text, true, cancellationToken).Wait(WS_TIMEOUT);
                    }
                    catch (ObjectDisposedException)
                    {
                        // A disposed socket also stops the receive loop.
                        abortReceiveThread = true;
                        break;
                    }
                    catch (Exception)
                    {
                        // Any other failure ends this drain; the message that was being sent is
                        // not queued again.
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the shared socket, starts a new receive thread, and then opens the connection.
        /// The returned task completes once the socket is open. Identification happens afterwards
        /// on the receive thread and is signalled by onConnected. Failures are printed and passed
        /// to the caller.
        /// </summary>
        public async Task Connect()
        {
            try
            {
                // Reconnecting first closes and disposes the previous socket and drops any queued
                // messages, so nothing from the old session is sent on the new one. A socket that
                // was dropped can't be closed, and is disposed all the same.
                if (wSocket != null)
                {
                    try
                    {
                        await wSocket?.CloseAsync(WebSocketCloseStatus.NormalClosure, "closed", CancellationToken.None);
                    }
                    catch { }
                    wSocket.Dispose();
                    wSocket = null;

                    lock (sendDataListSyncObject)
                    {
                        sendDataList.Clear();
                    }
                }

                // A new socket for each connect, since a ClientWebSocket can't be connected again
                // once it has been used.
                wSocket = new ClientWebSocket();


                // Clearing the flag and assigning receiveThread before Start makes a loop from an
                // earlier Connect exit at its next check, because its thread is no longer
                // receiveThread.
                abortReceiveThread = false;
                receiveThread = new Thread(new ThreadStart(loop));
                receiveThread.IsBackground = true;
                receiveThread.Priority = ThreadPriority.Normal;
                receiveThread.Start();

                Uri serverUri = new Uri(Address);
                try
                {
                    // Completes when the handshake finishes; the hello and identify exchange
                    // follows on the receive thread.
                    await wSocket?.ConnectAsync(serverUri, cancellationToken);
                }
                catch
                {
                    // If ConnectAsync fails, the receive thread is stopped and the error goes to
                    // the caller.
                    abortReceiveThread = true;
                    throw;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }
        /// <summary>
        /// An async void method, so callers can't await it: the close handshake and onDisconnected
        /// may finish after the call returns, and exceptions are printed rather than thrown.
        /// </summary>
        public async void Disconnect()
        {
            try
            {
                if (wSocket != null)
                {
                    // The queue is cleared only when the socket was open, so messages queued while
                    // disconnected survive a Disconnect.
                    if (isConnected)
                    {
                        try
                        {
                            await wSocket?.CloseAsync(WebSocketCloseStatus.NormalClosure, "closed", CancellationToken.None);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }

                        lock (sendDataListSyncObject)
                        {
                            sendDataList.Clear();
                        }
                    }
                }
                try
                {
                    // Raised whether or not a socket existed and whether or not the close
                    // succeeded.
                    if (onDisconnected != null) { onDisconnected(); }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// Dispatches one JSON message by its op field. Op 0 answers with an identify message, op 2
        /// raises onConnected, op 5 routes two event types to callbacks, and ops 6 and 7 settle
        /// pending requests. Any exception, such as one from a missing key or a cast of absent
        /// data, is printed and the rest of the message is skipped.
        /// </summary>
        private void WSocket_MessageReceived(object sender, string Message)
        {
            try
            {
                JObject jobj = JsonConvert.DeserializeObject<JObject>(Message);

                // A message without an op field fails this cast and is only logged.
                int op = (int)jobj["op"];
                switch (op)
                {
                    case 0:
                        JObject reqData = new JObject();
                        JObject responseData = (JObject)jobj["d"];
                        // Without an authentication block, the identify message carries no
                        // authentication field.
                        if (responseData.ContainsKey("authentication"))
                        {
                            JObject auth = (JObject)responseData["authentication"];
                            string salt = (string)auth["salt"];
                            string challenge = (string)auth["challenge"];
                            // With password P, salt S and challenge C, the reply is
                            // Base64(SHA256(Base64(SHA256(P + S)) + C)). Each string is UTF-8
                            // encoded before hashing.
                            string pass1 = Password + salt;
                            SHA256 sha256 = new SHA256CryptoServiceProvider();
                            byte[] sha256hash1 = sha256.ComputeHash(Encoding.UTF8.GetBytes(pass1));
                            string pass2 = Convert.ToBase64String(sha256hash1) + challenge;
                            byte[] sha256hash2 = sha256.ComputeHash(Encoding.UTF8.GetBytes(pass2));
                            string authResp = Convert.ToBase64String(sha256hash2);
                            reqData["authentication"] = authResp;
                        }
                        reqData["rpcVersion"] = 1;
                        reqData["eventSubscriptions"] = 255;

                        JObject authRes = new JObject
                        {
                            ["op"] = 1,
                            ["d"] = reqData,
                        };

                        string AuthMessage = authRes.ToString();
                        // Taken so that Send's queue append happens under the lock. The identify
                        // message is queued behind anything already waiting.
                        lock (sendDataListSyncObject)
                        {
                            Send(AuthMessage);
                        }
                        break;

                    case 2:
                        if (onConnected != null)
                        {
                            try
                            {
                                // A throwing callback is logged so that the receive loop keeps
                                // running.
                                onConnected?.Invoke();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message);
                            }
                        }
                        break;

                    case 5:

                        JObject eventMessage = (JObject)jobj["d"];
                        // Events without eventType are ignored. Only StreamStateChanged and
                        // SceneTransitionEnded reach a callback; all others fall through.
                        if (!eventMessage.ContainsKey("eventType")) { return; }
                        // eventData may be null here. A callback case then throws inside its try,
                        // and only the exception message is printed.
                        JObject eventData = eventMessage.ContainsKey("eventData") ? (JObject)eventMessage["eventData"] : null;
                        switch ((string)eventMessage["eventType"])
                        {
                            case "StreamStateChanged":

                                if (this.onStreamingStateChanged != null)
                                {
                                    try
                                    {
                                        this.onStreamingStateChanged((string)eventData["outputState"]);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e.Message);
                                    }
                                }
                                break;
                            case "SceneTransitionEnded":
                                if (this.onSceneTransitionEnded != null)
                                {
                                    try
                                    {
                                        this.onSceneTransitionEnded((string)eventData["transitionName"]);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e.Message);
                                    }
                                }
                                break;
                        }

                        break;

                    // For an op 6 message whose requestId is pending, the matching cached field is
                    // reset to its empty value and that getter's waiter is released. The caller
                    // then returns that value at once instead of waiting out the timeout. For
                    // example, GetSceneItemId gets -1 and GetCurrentProgramScene gets null. The
                    // requestId entries stay in both maps.
                    case 6:
                        JObject request = (JObject)jobj["d"];
                        if (RequestSourceID.ContainsKey((string)request["requestId"]))
                        {
                            switch (RequestSourceID[(string)request["requestId"]])
                            {
                                case "GetSceneList":
                                    stayGetSceneList.Set();
                                    break;

                                case "GetSceneItemList":
                                    sceneItemList = new List<SourceItem>();
                                    stayGetSceneItemList.Set();
                                    break;

                                case "GetInputSettings":
                                    InputSettings = new JObject();
                                    stayGetInputSettings.Set();
                                    break;

                                case "GetReplayBufferStatus":
                                    outputActive = false;
                                    stayGetReplayBufferStatus.Set();
                                    break;

                                case "GetStudioModeEnabled":
                                    studioModeEnabled = false;
                                    stayGetStudioModeEnabled.Set();
                                    break;

                                case "GetCurrentProgramScene":
                                    currentProgramScene = null;
                                    stayGetCurrentProgramScene.Set();
                                    break;

                                case "GetCurrentSceneTransition":
                                    currentSceneTransition = null;
                                    stayGetCurrentSceneTransition.Set();
                                    break;

                                case "GetSceneTransitionList":
                                    listTransitions = new List<string>();
                                    stayGetSceneTransitionList.Set();
                                    break;

                                case "GetSourceFilterList":
                                    sourceFilterList = new List<string>();
                                    stayGetSourceFilterList.Set();
                                    break;

                                case "GetRecordDirectory":
                                    RecordDirectory = null;
                                    stayGetRecordDirectory.Set();
                                    break;

                                case "GetSceneItemId":
                                    SceneItemId = -1;
                                    stayGetSceneItemId.Set();
                                    break;
                            }
                        }


                        break;

                    case 7:
                        JObject response = (JObject)jobj["d"];
                        // When responseData is missing, the casts below throw. The finally blocks
                        // still release the waiter, which returns the field's previous value. The
                        // exception then skips the callback and the TryRemove calls after the
                        // switch.
                        if (!response.ContainsKey("requestStatus")) { return; }
                        switch ((string)response["requestType"])
                        {
                            case "GetSceneList":
                                List<string> scenes = new List<string>();
                                bool scenesRead = false;
                                try
                                {
                                    // Scene names are collected in reply order, one per sceneName
                                    // entry.
                                    JArray data = (JArray)((JObject)response["responseData"])["scenes"];

                                    foreach (JObject obj in data)
                                    {
                                        scenes.Add(obj["sceneName"].ToString());
                                    }
                                    // A new list is assigned rather than filled in place, so a
                                    // list returned by an earlier GetSceneList is not changed by
                                    // later replies.
                                    SceneList = new List<string>(scenes);
                                    scenesRead = true;
                                }
                                finally
                                {
                                    // Set in a finally block so the waiter wakes even when parsing
                                    // throws.
                                    stayGetSceneList.Set();
                                }
                                if (scenesRead)
                                {
                                    if (onGetSceneList != null)
                                    {
                                        try
                                        {
                                            onGetSceneList(SceneList);
                                        }
                                        catch (Exception e)
                                        {
                                            Console.WriteLine(e.Message);
                                        }
                                    }
                                }
                                break;

                            case "GetSceneItemList":
                                List<SourceItem> sceneItems = new List<SourceItem>();
                                bool sceneItemsRead = false;
                                try
                                {
                                    JArray data = (JArray)((JObject)response["responseData"])["sceneItems"];
                                    foreach (JObject obj in data)
                                    {
                                        SourceItem si = new SourceItem();
                                        si.SourceType = (string)obj["inputKind"];
                                        si.SourceName = (string)obj["sourceName"];
                                        sceneItems.Add(si);
                                    }

                                    // The stored copy is what GetSceneItemList returns; the
                                    // callback receives sceneItems itself.
                                    sceneItemList = new List<SourceItem>(sceneItems);
                                    sceneItemsRead = true;
                                }
                                finally
                                {
                                    stayGetSceneItemList.Set();
                                }
                                if (sceneItemsRead)
                                {
                                    if (onGetSourceList != null)
                                    {
                                        try
                                        {
                                            // Looks up the scene name recorded by SendRequest for
                                            // this requestId.
                                            string sceneName = RequestSourceData.ContainsKey((string)response["requestId"]) ? RequestSourceData[(string)response["requestId"]] : "";
                                            onGetSourceList(sceneName, sceneItems);
                                        }
                                        catch (Exception e)
                                        {
                                            Console.WriteLine(e.Message);
                                        }
                                    }
                                }
                                break;

                            case "GetInputSettings":
                                try
                                {
                                    // A reply without inputSettings stores null, which
                                    // GetInputSettings then returns.
                                    InputSettings = (JObject)((JObject)response["responseData"])["inputSettings"];
                                }
                                finally
                                {
                                    stayGetInputSettings.Set();
                                }
                                break;

                            case "GetReplayBufferStatus":
                                try
                                {
                                    outputActive = (bool)((JObject)response["responseData"])["outputActive"];
                                }
                                finally
                                {
                                    stayGetReplayBufferStatus.Set();
                                }
                                break;

                            case "GetStudioModeEnabled":
                                try
                                {
                                    studioModeEnabled = (bool)((JObject)response["responseData"])["studioModeEnabled"];
                                }
                                finally
                                {
                                    stayGetStudioModeEnabled.Set();
                                }
                                break;

                            case "GetCurrentProgramScene":
                                try
                                {
                                    currentProgramScene = (string)((JObject)response["responseData"])["currentProgramSceneName"];
                                }
                                finally
                                {
                                    stayGetCurrentProgramScene.Set();
                                }
                                break;

                            case "GetCurrentSceneTransition":
                                try
                                {
                                    currentSceneTransition = (string)((JObject)response["responseData"])["transitionName"];
                                }
                                finally
                                {
                                    stayGetCurrentSceneTransition.Set();
                                }
                                break;

                            case "GetSceneTransitionList":
                                try
                                {
                                    JArray transitions = (JArray)((JObject)response["responseData"])["transitions"];
                                    // The old list is replaced before filling, so a parse error
                                    // partway through leaves a partly filled list for the getter.
                                    listTransitions = new List<string>();
                                    foreach (JObject obj in transitions)
                                    {
                                        listTransitions.Add((string)obj["transitionName"]);
                                    }
                                }
                                finally
                                {
                                    stayGetSceneTransitionList.Set();
                                }
                                break;

                            case "GetSourceFilterList":
                                try
                                {
                                    JArray filters = (JArray)((JObject)response["responseData"])["filters"];
                                    // As with transitions, the field is replaced first, so a parse
                                    // error leaves the filters read so far.
                                    sourceFilterList = new List<string>();
                                    foreach (JObject obj in filters)
                                    {
                                        sourceFilterList.Add((string)obj["filterName"]);
                                    }
                                }
                                finally
                                {
                                    stayGetSourceFilterList.Set();
                                }
                                break;
                            case "GetRecordDirectory":
                                string directory = null;
                                try
                                {
                                    // A missing recordDirectory key throws here, which skips both
                                    // the field update and the callback.
                                    directory = ((JObject)response["responseData"])["recordDirectory"].ToString();
                                    RecordDirectory = directory;
                                }
                                finally
                                {
                                    stayGetRecordDirectory.Set();
                                }
                                if (onGetRecordDirectory != null)
                                {
                                    try
                                    {
                                        onGetRecordDirectory((string)response["requestId"], directory);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e.Message);
                                    }
                                }
                                break;
                            case "GetSceneItemId":
                                try
                                {
                                    JObject datas = (JObject)response["responseData"];
                                    // A reply with no responseData or no sceneItemId stores 0;
                                    // only an id that is present is cast.
                                    SceneItemId = datas?.ContainsKey("sceneItemId") == true ? (int)datas["sceneItemId"] : 0;
                                }
                                finally
                                {
                                    stayGetSceneItemId.Set();
                                }
                                break;
                            default:

                                break;
                        }
                        // The reply ends its request, so the request's entries are dropped.
                        RequestSourceID.TryRemove((string)response["requestId"], out _);
                        RequestSourceData.TryRemove((string)response["requestId"], out _);
                        break;

                    default:

                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        #region Request
        /// <summary>
        /// Wraps the request as {op: 6, d: {requestType, requestId, requestData}}, records it, and
        /// queues it. Returns false without sending when the socket isn't open. True means only
        /// that the message was queued and a drain attempted, not that the server answered.
        /// </summary>
        public bool SendRequest(string RequestType, JObject RequestData = null)
        {
            if (wSocket != null && wSocket.State == WebSocketState.Open)
            {
                JObject req = new JObject();
                req["requestType"] = RequestType;
                // A new GUID for each call lets the reply be matched to the recorded type and
                // scene name.
                req["requestId"] = Guid.NewGuid().ToString();
                if (RequestData != null)
                {
                    req["requestData"] = RequestData;
                }

                JObject requestMessage = new JObject();
                requestMessage["op"] = 6;
                requestMessage["d"] = req;
                if (RequestType == "GetSceneItemList")
                {
                    // For GetSceneItemList, RequestData must contain sceneName. A null RequestData
                    // throws here, before anything is recorded or sent.
                    RequestSourceData[(string)req["requestId"]] = (string)RequestData["sceneName"];
                }
                // Entries are added per request and dropped when its reply arrives. Both maps are
                // written here and read on the receive thread.
                RequestSourceID[(string)req["requestId"]] = RequestType;
                string Message = requestMessage.ToString();

                // Held so that the queue append in Send is under the lock. Other threads calling
                // SendRequest wait while this thread drains, which can take up to five seconds per
                // message.
                lock (sendDataListSyncObject)
                {
                    Send(Message);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// A fire-and-forget setter: no reply is awaited, and its op 7 reply falls to the default
        /// case and only clears the map entry. The same holds for every setter and action below.
        /// </summary>
        public void SendTextData(string SourceName, string TextData)
        {
            JObject reqData = new JObject();
            JObject Data = new JObject();
            Data["text"] = TextData;
            reqData["inputName"] = SourceName;
            reqData["inputSettings"] = Data;
            // overlay is true, so the given keys are applied on top of the input's existing
            // settings.
            reqData["overlay"] = true;
            SendRequest("SetInputSettings", reqData);
        }

        /// <summary>
        /// Sends the same request as SetCurrentProgramScene.
        /// </summary>
        public void SetCurrentScene(string SceneName)
        {
            JObject reqData = new JObject();
            reqData["sceneName"] = SceneName;
            SendRequest("SetCurrentProgramScene", reqData);
        }
        /// <summary>
        /// Sends the same request as SetCurrentPreviewScene.
        /// </summary>
        public void SetPreviewScene(string SceneName)
        {
            JObject reqData = new JObject();
            reqData["sceneName"] = SceneName;
            SendRequest("SetCurrentPreviewScene", reqData);
        }

        public void SendCaptionData(string TextData)
        {
            JObject reqData = new JObject();
            reqData["captionText"] = TextData;
            SendRequest("SendStreamCaption", reqData);
        }

        /// <summary>
        /// Sends the whole Settings object as inputSettings. SendTextData is the same request with
        /// a single text key.
        /// </summary>
        public void SendSetting(string SourceName, JObject Settings)
        {
            JObject reqData = new JObject();
            reqData["inputName"] = SourceName;
            reqData["inputSettings"] = Settings;
            reqData["overlay"] = true;
            SendRequest("SetInputSettings", reqData);
        }

        /// <summary>
        /// Forwards to SendSetting unchanged.
        /// </summary>
        public void SetInputSettings(string SourceName, JObject prop)
        {
            SendSetting(SourceName, prop);
        }

        public void SetSourceFilterEnabled(string SourceName, string filterName, bool filterEnabled)
        {
            var req = new JObject();
            req["sourceName"] = SourceName;
            req["filterName"] = filterName;
            req["filterEnabled"] = filterEnabled;
            SendRequest("SetSourceFilterEnabled", req);
        }

        /// <summary>
        /// sceneItemId is the number returned by GetSceneItemId. A -1 or 0 from an unsuccessful
        /// lookup is sent as is.
        /// </summary>
        public void SetSceneItemEnabled(string sceneName, int sceneItemId, bool sceneItemEnabled)
        {
            var req = new JObject();
            req["sceneName"] = sceneName;
            req["sceneItemId"] = sceneItemId;
            req["sceneItemEnabled"] = sceneItemEnabled;
            SendRequest("SetSceneItemEnabled", req);
        }

        /// <summary>
        /// Unlike the other getters, it waits whether or not the request was sent. With no open
        /// socket it blocks for the full five seconds and returns the previous directory. The same
        /// reply also raises onGetRecordDirectory.
        /// </summary>
        public string GetRecordDirectory()
        {
            stayGetRecordDirectory.Reset();
            JObject obj = new JObject();

            SendRequest("GetRecordDirectory", obj);

            stayGetRecordDirectory.Wait(WS_TIMEOUT);
            return RecordDirectory;
        }

        /// <summary>
        /// Returns the reply's settings object, the previous object on timeout, an empty object
        /// after the op 6 branch, or null when the reply lacks inputSettings.
        /// </summary>
        public JObject GetInputSettings(string SourceName)
        {
            stayGetInputSettings.Reset();
            JObject obj = new JObject();
            obj["inputName"] = SourceName;
            var sendResult = SendRequest("GetInputSettings", obj);
            if (sendResult)
            {
                stayGetInputSettings.Wait(WS_TIMEOUT);
            }
            return InputSettings;
        }
        /// <summary>
        /// searchOffset defaults to -1, which the protocol reads as the last match. The result is
        /// -1 or 0 when no id is found, as set by the response handlers.
        /// </summary>
        public int GetSceneItemId(string sceneName, string sourceName, int searchOffset = -1)
        {

            stayGetSceneItemId.Reset();
            JObject raw = new JObject();
            raw["sceneName"] = sceneName;
            raw["sourceName"] = sourceName;
            raw["searchOffset"] = searchOffset;
            // With no open socket the request isn't sent, and the method returns the previous id
            // at once.
            var sendResult = SendRequest("GetSceneItemId", raw);
            if (sendResult)
            {
                stayGetSceneItemId.Wait(WS_TIMEOUT);
            }
            return SceneItemId;
        }



        /// <summary>
        /// Returns the SceneList field itself, the same instance given to onGetSceneList. Later
        /// replies replace the field rather than this list.
        /// </summary>
        public List<string> GetSceneList()
        {
            stayGetSceneList.Reset();
            JObject raw = new JObject();

            var sendResult = SendRequest("GetSceneList", raw);
            if (sendResult)
            {
                stayGetSceneList.Wait(WS_TIMEOUT);
            }
            return SceneList;
        }

        /// <summary>
        /// Returns the last stored list. After a timeout it can belong to an earlier request for a
        /// different scene.
        /// </summary>
        public List<SourceItem> GetSceneItemList(string sceneName)
        {
            stayGetSceneItemList.Reset();
            JObject obj = new JObject();
            obj["sceneName"] = sceneName;

            var sendResult = SendRequest("GetSceneItemList", obj);
            if (sendResult)
            {
                stayGetSceneItemList.Wait(WS_TIMEOUT);
            }
            return sceneItemList;
        }

        /// <summary>
        /// Returns whatever list the last GetSceneTransitionList reply stored, or the previous one
        /// on timeout.
        /// </summary>
        public List<string> GetSceneTransitionList()
        {
            stayGetSceneTransitionList.Reset();

            JObject raw = new JObject();

            var sendResult = SendRequest("GetSceneTransitionList", raw);
            if (sendResult)
            {
                stayGetSceneTransitionList.Wait(WS_TIMEOUT);
            }
            return listTransitions;
        }

        /// <summary>
        /// Returns false if no reply has ever arrived or the wait timed out before the first one.
        /// </summary>
        public bool GetReplayBufferStatus()
        {
            stayGetReplayBufferStatus.Reset();

            JObject raw = new JObject();

            var sendResult = SendRequest("GetReplayBufferStatus", raw);
            if (sendResult)
            {
                stayGetReplayBufferStatus.Wait(WS_TIMEOUT);
            }
            return outputActive;
        }

        /// <summary>
        /// Returns false if no reply has ever arrived or the wait timed out before the first one.
        /// </summary>
        public bool GetStudioModeEnabled()
        {
            stayGetStudioModeEnabled.Reset();

            JObject raw = new JObject();

            var sendResult = SendRequest("GetStudioModeEnabled", raw);
            if (sendResult)
            {
                stayGetStudioModeEnabled.Wait(WS_TIMEOUT);
            }
            return studioModeEnabled;
        }

        /// <summary>
        /// Returns the filter names of sourceName in reply order, or the previous list on timeout.
        /// </summary>
        public List<string> GetSourceFilterList(string sourceName)
        {
            stayGetSourceFilterList.Reset();

            JObject req = new JObject();
            req["sourceName"] = sourceName;

            var sendResult = SendRequest("GetSourceFilterList", req);
            if (sendResult)
            {
                stayGetSourceFilterList.Wait(WS_TIMEOUT);
            }
            return sourceFilterList;
        }

        /// <summary>
        /// May return "" before any reply, or null after the op 6 branch has reset it.
        /// </summary>
        public string GetCurrentProgramScene()
        {
            stayGetCurrentProgramScene.Reset();

            JObject raw = new JObject();

            var sendResult = SendRequest("GetCurrentProgramScene", raw);
            if (sendResult)
            {
                stayGetCurrentProgramScene.Wait(WS_TIMEOUT);
            }
            return currentProgramScene;
        }

        /// <summary>
        /// May return "" before any reply, or null after the op 6 branch has reset it.
        /// </summary>
        public string GetCurrentSceneTransition()
        {
            stayGetCurrentSceneTransition.Reset();

            JObject raw = new JObject();

            var sendResult = SendRequest("GetCurrentSceneTransition", raw);
            if (sendResult)
            {
                stayGetCurrentSceneTransition.Wait(WS_TIMEOUT);
            }
            return currentSceneTransition;
        }
        #endregion
        #region OpenUp
        /// <summary>
        /// Sends the same request as SetPreviewScene.
        /// </summary>
        public void SetCurrentPreviewScene(string sceneName)
        {
            JObject raw = new JObject();
            raw["sceneName"] = sceneName;
            SendRequest("SetCurrentPreviewScene", raw);
        }
        /// <summary>
        /// Sends the same request as SetCurrentScene.
        /// </summary>
        public void SetCurrentProgramScene(string sceneName)
        {
            JObject raw = new JObject();
            raw["sceneName"] = sceneName;
            SendRequest("SetCurrentProgramScene", raw);
        }

        public void SetCurrentSceneTransition(string transitionName)
        {
            JObject raw = new JObject();
            raw["transitionName"] = transitionName;
            SendRequest("SetCurrentSceneTransition", raw);
        }

        /// <summary>
        /// mediaCursor is sent exactly as given, without range checks.
        /// </summary>
        public void SetMediaInputCursor(string inputName, int mediaCursor)
        {
            JObject raw = new JObject();
            raw["inputName"] = inputName;
            raw["mediaCursor"] = mediaCursor;
            SendRequest("SetMediaInputCursor", raw);
        }

        /// <summary>
        /// Start, stop and save don't report their outcome; GetReplayBufferStatus reads the
        /// resulting state.
        /// </summary>
        public void StartReplayBuffer()
        {
            JObject raw = new JObject();
            SendRequest("StartReplayBuffer", raw);
        }
        public void StopReplayBuffer()
        {
            JObject raw = new JObject();
            SendRequest("StopReplayBuffer", raw);
        }
        public void SaveReplayBuffer()
        {
            JObject raw = new JObject();
            SendRequest("SaveReplayBuffer", raw);
        }
        /// <summary>
        /// Nothing here waits for the stream to start. State changes are reported through
        /// onStreamingStateChanged when the server sends StreamStateChanged events.
        /// </summary>
        public void StartStream()
        {
            JObject raw = new JObject();
            SendRequest("StartStream", raw);
        }
        public void StopStream()
        {
            JObject raw = new JObject();
            SendRequest("StopStream", raw);
        }
        #endregion
    }
}
