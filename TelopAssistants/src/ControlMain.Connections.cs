/*
 * Pushes telop items out to OBS through its WebSocket client, to an OSC peer and, optionally, to
 * text files, and runs those connections and the saving of settings. SendData picks what to do for
 * a source by looking up its type string in OBS_sourceList. obs_ListUpdate rebuilds that list from
 * the scene, item and filter lists after each connect, and filters are stored as
 * "*filter|source|filter" values that are switched on or off instead of scene items. Incoming OSC
 * messages are run on the UI thread and mapped to dataset and sequence actions. Each connect
 * builds a new _obs, and the retry handler is attached only after that instance reports a
 * connection. Setting_Save and Setting_Load copy controls to and from Properties.Settings and the
 * dataset file under ConfigRoot_Path.
 */
using Machan_CommonLib;
using Newtonsoft.Json.Linq;
using OBSWSNeo;
using Rug.Osc;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TelopAssistants
{
	public partial class ControlMain
	{
		//送信
		public void SendData( bool isEnable , string SourceName , string fileName , bool isVisible , string text ) {
			// A disabled item sends nothing at all: no content, visibility, OSC or file output.
			if( isEnable ) {
				// With blankNoSend checked, items whose SourceName is null or empty are skipped;
				// unchecked, every enabled item goes on.
				if( ( blankNoSend.Checked && !string.IsNullOrEmpty( SourceName ) ) || !blankNoSend.Checked ) {
					try {
						// Null text becomes "" so the Trim and IndexOf calls below work on
						// send_text.
						string send_text = string.IsNullOrEmpty( text ) ? "" : text;
						string send_full_text = send_text;
						if( Properties.Settings.Default.SelectBaseDir.Length>0
							&& Directory.Exists(Properties.Settings.Default.SelectBaseDir)
							&& send_text.IndexOf(":") <=0 ) {
							try {
								// If Combine throws, for example on invalid path characters,
								// send_full_text stays the raw text.
								send_full_text = Path.Combine(Properties.Settings.Default.SelectBaseDir, send_text.Trim() );
							} catch {
							}
						}
					
						//OBS用
						SourceName = SourceName.Replace( "\r" , "" ); SourceName = SourceName.Replace( "\n" , "" );
						// An unknown name triggers one full list refresh before it is given up as
						// not found.
						if( !OBS_sourceList.ContainsKey( SourceName ) ) {
							obs_ListUpdate();
						}
						if( OBS_sourceList.ContainsKey( SourceName ) ) {
							// The type is matched by substring of its lowercased value, so each of
							// the four checks below is tested on its own and more than one could
							// apply to the same source.
							if( OBS_sourceList[ SourceName ]?.ToLower().IndexOf( "text_" ) >= 0 ) {
								// Trailing CR/LF are trimmed, and text made only of line breaks is
								// not sent, so the source keeps its earlier content.
								if( !string.IsNullOrEmpty( send_text.TrimEnd( new char[] { '\r' , '\n' } ) ) ) {
									var set_item = new JObject();
									set_item["source"] = SourceName;
									set_item["text"] = send_text.TrimEnd( new char[] { '\r' , '\n' } );
									if( OBS_sourceList[ SourceName ]?.ToLower().IndexOf( "free" ) >= 0 ) {
										_obs?.SendTextData( SourceName , ( string ) set_item[ "text" ] );
									} else {
										_obs?.SendTextData( SourceName , ( string ) set_item[ "text" ] );
									}
								}
							}
							// For image sources only the "file" setting is sent, holding the
							// resolved path.
							if( OBS_sourceList[ SourceName ]?.ToLower().IndexOf( "image" ) >= 0 ) {
								if( text.Length > 0 && !string.IsNullOrEmpty( text.TrimEnd( new char[] { '\r' , '\n' } ) ) ) {
									_obs?.GetInputSettings( SourceName );
									var set_item = new JObject();
									set_item["file"] = send_full_text;
									_obs?.SetInputSettings( SourceName , set_item );
								}
							}
							// For media sources both "local_file" and "file" get the resolved
							// path.
							if( OBS_sourceList[ SourceName ]?.ToLower().IndexOf( "ffmpeg_source" ) >= 0 ) {
								if( text.Length > 0 && !string.IsNullOrEmpty( text.TrimEnd( new char[] { '\r' , '\n' } ) ) ) {
									_obs?.GetInputSettings( SourceName );
									var set_item = new JObject();
									set_item["local_file"] = send_full_text;
									set_item["file"] = send_full_text;
									_obs?.SetInputSettings( SourceName , set_item );
								}
							}
							// For browser sources the resolved text decides the mode: an existing
							// file turns on local-file mode and clears the URL, anything else is
							// sent as the URL and clears the local file.
							if( OBS_sourceList[ SourceName ]?.ToLower().IndexOf( "browser" ) >= 0 ) {
								if( text.Length > 0 && !string.IsNullOrEmpty( text.TrimEnd( new char[] { '\r' , '\n' } ) ) ) {
									var isfile = false;
									try {
										// If the existence check throws, the text is treated as a
										// URL.
										isfile = File.Exists( send_full_text );
									} catch {
										isfile = false;
									}
									_obs?.GetInputSettings( SourceName );
									var set_item = new JObject();
									set_item["is_local_file"] = isfile;
									if( isfile ) {
										set_item["local_file"] = send_full_text;
										set_item["url"] = "";
									} else {
										set_item["local_file"] = "";
										set_item["url"] = send_full_text;
									}
									_obs?.SetInputSettings( SourceName , set_item );
								}
							}
						} else {
							// A name still missing after the refresh is only logged. LogList is a
							// UI control, so it is changed through Invoke when called off the UI
							// thread, the same pattern used throughout.
							if( InvokeRequired ) {
								this.Invoke( ( Action ) ( () => {
									LogList.Items.Add( "ErrorOccupt,SendData1,Source-type not found:" + SourceName );
								} ) );
							} else {
								LogList.Items.Add( "ErrorOccupt,SendData1,Source-type not found:" + SourceName );
							}
						}
					} catch( Exception ex ) {
						// A failure in the content step is logged, and the visibility step below
						// still runs.
						if( InvokeRequired ) {
							this.Invoke( ( Action ) ( () => {
								LogList.Items.Add( "ErrorOccupt,SendData1," + ex.Message );
							} ) );
						} else {
							LogList.Items.Add( "ErrorOccupt,SendData1," + ex.Message );
						}
					}
					//フィルター名称設定？
					bool isRegisterFilter = false;
					// Visibility is handled apart from content. Entries built by obs_ListUpdate as
					// filters toggle the filter's enabled state instead of a scene item.
					if( OBS_sourceList.ContainsKey( SourceName ) && OBS_sourceList[ SourceName ].IndexOf( "*filter|" ) >= 0 ) {
						isRegisterFilter = true;
						// The split count of 3 keeps any '|' in the filter name inside the last
						// part; "*filter|Caption|Blur" gives ["*filter", "Caption", "Blur"].
						string[] values = OBS_sourceList[ SourceName ].Split( new char[] { '|' } , 3 );
						try {
							if( values.Length > 2 )
								_obs?.SetSourceFilterEnabled( values[ 1 ] , values[ 2 ] , isVisible );
						} catch( Exception ex ) {
							if( InvokeRequired ) {
								this.Invoke( ( Action ) ( () => {
									LogList.Items.Add( "ErrorOccupt,SendData2f," + ex.Message );
								} ) );
							} else {
								LogList.Items.Add( "ErrorOccupt,SendData2f," + ex.Message );
							}
						}
					} else {
						// Plain sources are shown or hidden only in the current program scene,
						// looked up again on every call.
						try {
							if( isVisible ) {
								var st = _obs?.GetCurrentProgramScene();
								_obs?.SetSceneItemEnabled( st , _obs.GetSceneItemId( st , SourceName ) , true );
							} else {
								var st = _obs?.GetCurrentProgramScene();
								_obs?.SetSceneItemEnabled( st , _obs.GetSceneItemId( st , SourceName ) , false );
							}
						} catch( Exception ex ) {
							if( InvokeRequired ) {
								this.Invoke( ( Action ) ( () => {
									LogList.Items.Add( "ErrorOccupt,SendData2," + ex.Message );
								} ) );
							} else {
								LogList.Items.Add( "ErrorOccupt,SendData2," + ex.Message );
							}
						}
						try {
							// The OSC copy goes out only while the OSC client reports connected.
							// It is sent to address /Telop/{SourceName} with the raw text as its
							// one argument, and filter entries never reach this branch.
							if(vmc.isConnected()) {
								string vIP = VMCSendIP.Text;
								int vPort = ( int ) VMCSendPort.Value;
								int lPort = ( int ) VMCPort.Value;
								OscMessage msg = new OscMessage( $"/Telop/{SourceName}" , text );
								SendToVMC( msg , vIP , vPort , lPort ); //無視
							}
						} catch( Exception ex ) {
							if( InvokeRequired ) {
								this.Invoke( ( Action ) ( () => {
									LogList.Items.Add( "ErrorOccupt,SendData3," + ex.Message );
								} ) );
							} else {
								LogList.Items.Add( "ErrorOccupt,SendData3," + ex.Message );
							}
						}
					}
					//OBS出力フォルダに出力
					if( UseOBSFileMode.Checked && !isRegisterFilter ) {
						// Writes SourceName.txt, or fileName.txt when fileName is given, into
						// OBSFileDir as UTF-8, replacing any earlier content. Filter entries are
						// not written.
						try {
							using( var st_file = new StreamWriter( Path.Combine( OBSFileDir.Text , ( string.IsNullOrEmpty( fileName ) ? SourceName : fileName ) + ".txt" ) , false , System.Text.Encoding.UTF8 ) ) {
								st_file.Write( text ); st_file.Flush(); st_file.Close();
							}
						} catch( Exception ex ) {
							if( InvokeRequired ) {
								this.Invoke( ( Action ) ( () => {
									LogList.Items.Add( "ErrorOccupt,SendData4," + ex.Message );
								} ) );
							} else {
								LogList.Items.Add( "ErrorOccupt,SendData4," + ex.Message );
							}
						}
					}
				}
			}
		}
		//送信
		public void SendToVMC( OscMessage msg , string vIP , int vport , int lport ) {
			// Sends to vIP:vport; lport is handed on to the client as its local port.
			vmc.SendMessage( msg , vIP , vport , lport );
		}

		//OSCメッセージ受信時
		private void VMCOnMessage( OscMessage message ) {
			// The whole handler runs on the UI thread through a blocking Invoke, so the receiving
			// side waits until the action has finished.
			this.Invoke( ( Action ) ( () => {
				try {
					if( message.Address == "/Telop/Dataset/Reverse" ) {
						DataSet_Rev_Click( null , null );
					}
					if( message.Address == "/Telop/Dataset/Forward" ) {
						DataSet_Fwd_Click( null , null );
					}
					if( message.Address == "/Telop/Dataset/Show" ) {
						// Show accepts either a zero-based dataset index (int) or a dataset name
						// (string); anything out of range or unknown is ignored.
						if( message.Count >= 1 ) {
							if( message[ 0 ] is int ) {
								int pos_int = ( int ) message[ 0 ];
								if( pos_int < 0 || pos_int >= ( Rule_DataSet.Count ) ) {
									//pass
								} else {
									SendDataset( pos_int , "" );
								}
							}
						}
						if( message.Count >= 1 ) {
							if( message[ 0 ] is string ) {
								// Name lookup takes the first match, so a duplicate dataset name
								// always resolves to its first occurrence.
								int pos_int = Rule_DataSetName.IndexOf( (string)message[ 0 ] );
								if( pos_int < 0 || pos_int >= ( Rule_DataSet.Count ) ) {
									//pass
								} else {
									SendDataset( pos_int , "" );
								}
							}
						}
					}
					if( message.Address == "/Telop/Sequence/Run" ) {
						if( message.Count >= 1 ) {
							if( message[ 0 ] is int ) {
								int pos_int = ( int ) message[ 0 ];
								// Sequence indexes are checked against Rule_SequenceFrame, the
								// list of sequence headers.
								if( pos_int < 0 || pos_int >= ( Rule_SequenceFrame.Count ) ) {
									//pass
								} else {
									RunSequence( pos_int , "" , true );
								}
							}
						}
						if( message.Count >= 1 ) {
							if( message[ 0 ] is string ) {
								// A string argument is matched against the SequenceList items, so
								// the name must equal a displayed entry.
								int pos_int = -1;
								int pos_max = -1;
								this.Invoke( ( Action ) ( () => {
									pos_max = Rule_SequenceFrame.Count;
									pos_int = SequenceList.Items.IndexOf(message[ 0 ]);
								} ) );
								if( pos_int < 0 || pos_int >= ( pos_max ) ) {
									//pass
								} else {
									RunSequence( pos_int , "" , true );
								}
							}
						}
					}
				} catch( Exception ex ) {
					// The handler already runs on the UI thread here, so the direct branch is the
					// one taken.
					if( InvokeRequired ) {
						this.Invoke( ( Action ) ( () => {
							LogList.Items.Add( "ErrorOccupt,VMCOnMessage," + ex.Message );
						} ) );
					} else {
						LogList.Items.Add( "ErrorOccupt,VMCOnMessage," + ex.Message );
					}
				}
			} ) );
		}

		//VMC接続
		private void btVMCConnect_Click( object sender , EventArgs e ) {
			// The message handler is set before the restart so it is in place from the first
			// received message.
			vmc.OnMessage = this.VMCOnMessage;
			try {
				// Stopping first frees the port for Start; a failure here, for example when
				// nothing was running, is ignored.
				vmc.Stop();
				OSCStatus.BackColor = System.Drawing.Color.Red;
			} catch {
				//pass
			}
			try {
				// The indicator turns Aqua only if listening starts; if Start throws, it keeps
				// whatever the stop step left.
				vmc.Start( ( int ) VMCPort.Value );
				OSCStatus.BackColor = System.Drawing.Color.Aqua;
			} catch( Exception ex ) {
				if( InvokeRequired ) {
					this.Invoke( ( Action ) ( () => {
						LogList.Items.Add( "ErrorOccupt,VMCConnect," + ex.Message );
					} ) );
				} else {
					LogList.Items.Add( "ErrorOccupt,VMCConnect," + ex.Message );
				}
			}
		}

		//VMC切断
		private void btVMCDisconnect_Click( object sender , EventArgs e ) {
			try {
				vmc.Stop();
				OSCStatus.BackColor = System.Drawing.Color.Red;
			} catch( Exception ex ) {
				if( InvokeRequired ) {
					this.Invoke( ( Action ) ( () => {
						LogList.Items.Add( "ErrorOccupt,VMCDisConnect," + ex.Message );
					} ) );
				} else {
					LogList.Items.Add( "ErrorOccupt,VMCDisConnect," + ex.Message );
				}
			}
		}

		//ヘルプを表示する
		private void HPDocument_Click( object sender , EventArgs e ) {
			 // Opens the help page through the shell, which hands the address to the default
			 // handler.
			 System.Diagnostics.Process.Start( "https://docs.example/telopassistants%e5%8f%96%e8%aa%ac/" );
		}

		//接続
		private void btn_OBSConnect_Click( object sender , EventArgs e ) {
			//一度切断
			btn_OBSDisConnect_Click( sender , e );
			//失敗したときに再度繋げられるリミット
			this.obs_innter_retrycounter = 10;
			_obs = new OBSWebSokcet() { Address = "ws://" + OBSAddr.Text + ":" + OBSPort.Value.ToString() , Password = OBSPass.Text };
			// onConnected gets two handlers, the status colour and then the list setup, while
			// onDisconnected gets only the colour change here; the retry handler is added in
			// _obs_Connected.
			_obs.onConnected += () => onConnect( null , null );
			_obs.onDisconnected += () => onDisconnect( null , null );
			_obs.onConnected += () => _obs_Connected( null , null );
			_obs.Connect();
		}

		//局所的接続できん時
		private void Obs_Disconnected( object sender , EventArgs e ) {
			// Runs again on the UI thread so the status colour and the retry setup happen there.
			if( InvokeRequired ) {
				this.Invoke( ( Action ) ( () => {
					this.Obs_Disconnected( sender , e );
				} ) );
				return;
			}

			OBSstatus.BackColor = System.Drawing.Color.Red;
			// Post-decrement compares the old value: a counter of 0 still allows one attempt and
			// leaves it at -1, after which no more are scheduled.
			if( obs_innter_retrycounter-- >= 0 ) {
				OBSstatus.BackColor = System.Drawing.Color.Yellow;
				try {
					// The 300 ms wait runs on a pool thread, then BeginInvoke reconnects on the UI
					// thread, so the UI is never blocked while waiting. The catch only sees errors
					// raised while scheduling the task.
					Task.Run( () => {
						Task.Delay( 300 ).Wait();
						this.BeginInvoke( ( Action ) ( () => {
							btn_OBSConnect_Click( sender , e );
						} ) );
					} ).ConfigureAwait( false );
				} catch ( Exception ex ) {
					if( InvokeRequired ) {
						this.Invoke( ( Action ) ( () => {
							LogList.Items.Add( "ErrorOccupt,Obs_Disconnected," + ex.Message );
						} ) );
					} else {
						LogList.Items.Add( "ErrorOccupt,Obs_Disconnected," + ex.Message );
					}
				}
			}
		}

		//切断してこれ以上、再接続しない時
		private void btn_OBSDisConnect_Click( object sender , EventArgs e ) {
			//失敗したときに再度繋げられるリミットをクリア
			this.obs_innter_retrycounter = 0;
			// Only an existing client is torn down; calling this with no client just clears the
			// retry limit.
			if( _obs != null ) {
				OBSstatus.BackColor = System.Drawing.Color.Red;
				// Unhook the handlers, the retry one among them, before disconnecting, so a manual
				// disconnect does not schedule a reconnect. Dispose stops this client's receive
				// thread, which would otherwise read the next client's shared socket.
				_obs.onDisconnected = null;
				_obs.Disconnect();
				_obs.Dispose();
				// Setting _obs to null turns the _obs?. calls in SendData into no-ops and makes
				// obs_ListUpdate skip its work.
				_obs = null;
			}
		}

		//OBS-WSに接続
		private void onConnect( object sender , EventArgs e ) {
			// Brings the call onto the UI thread before the status colour is changed.
			if( InvokeRequired ) {
				this.Invoke( ( Action ) ( () => {
					onConnect( sender , e );
				} ) );
				return;
			}

			OBSstatus.BackColor = System.Drawing.Color.Aqua;
		}

		//OBS-WSから切断
		private void onDisconnect( object sender , EventArgs e ) {
			// Same marshalling as onConnect, for the disconnected colour.
			if( InvokeRequired ) {
				this.Invoke( ( Action ) ( () => {
					onDisconnect( sender , e );
				} ) );
				return;
			}

			OBSstatus.BackColor = System.Drawing.Color.Red;
		}

		private void _obs_Connected( object sender , EventArgs e ) {
			// Raised on the receive thread: BeginInvoke lets it return and read the replies that
			// obs_ListUpdate waits for.
			if( InvokeRequired ) {
				this.BeginInvoke( ( Action ) ( () => {
					_obs_Connected( sender , e );
				} ) );
				return;
			}

			OBSstatus.BackColor = System.Drawing.Color.Aqua;
			// The retry handler is attached to this new instance only after it has connected.
			// Since every connect makes a new _obs, handlers do not pile up across reconnects.
			_obs.onDisconnected += () => Obs_Disconnected( null , null );
			this.obs_ListUpdate();
		}

		//データセットのリストを更新する。権限ないとObs-wsがListSceneなど使わせてくれない。
		// 更新後のデータセットに紐づくSourceデータを表示する
		public void obs_ListUpdate() {
			// Invoke is synchronous, so a caller on another thread, such as SendData, sees the
			// rebuilt list as soon as this returns.
			if( InvokeRequired ) {
				this.Invoke( ( Action ) ( () => {
					obs_ListUpdate();
				} ) );
				return;
			}
			// When not connected nothing is cleared, and the earlier source map and lists stay as
			// they were.
			if( _obs != null && _obs.isConnected ) {
				List<string> scenes = _obs.GetSceneList();

				List<string> transitions = _obs.GetSceneTransitionList();

				// The map holds source name to type string. A source found in several scenes is
				// written again for each, keeping the last type seen.
				OBS_sourceList.Clear();
				List<string> OBS_sceneList = new List<string>();
				List<string> OBS_sourceListTmp = new List<string>();
				List<string> OBS_SceneItemList = new List<string>();
				foreach( string oscene in scenes ) {
					OBS_sourceListTmp.Clear();
					if( !OBS_sceneList.Contains( oscene ) ) {
						OBS_sceneList.Add( oscene );
					}
					// Duplicate items within one scene are added once; the temporary list resets
					// per scene.
					foreach( OBSWebSokcet.SourceItem orow in _obs.GetSceneItemList( oscene ) ) {
						if( !OBS_sourceListTmp.Contains( orow.SourceName ) ) {
							OBS_sourceListTmp.Add( orow.SourceName );
							OBS_sourceList[ orow.SourceName ] = orow.SourceType;

							//OBSフィルター入れる
							foreach (string oftr in _obs.GetSourceFilterList(orow.SourceName)) {
								// Source "Caption" with filter "Blur" gets key "Caption>Blur" and
								// value "*filter|Caption|Blur", which SendData splits back into
								// source and filter.
								var txt =(orow.SourceName + ">" + oftr);
								OBS_sourceListTmp.Add( txt );
								OBS_sourceList[ txt ] = "*filter|"+orow.SourceName + "|" + oftr;
							}
						}
					}
					OBS_sourceListTmp.Sort();
					// A header row per scene comes before its sorted items in the dataset column
					// choices. The header is not a key in OBS_sourceList, so sending to it is
					// logged as not found.
					OBS_SceneItemList.Add( "■" + oscene + "＿＿＿＿＿＿＿＿＿＿" );
					OBS_SceneItemList.AddRange( OBS_sourceListTmp );
				}
				OBS_sceneList.Sort();

				// The shown set keeps its scene and transition through the refresh.
				string scene = SceneSelect.Text , transition = SceneTransition.Text;
				// The dashed entry is kept first in both lists as a placeholder.
				SceneSelect.Items.Clear();
				SceneSelect.Items.Add( "-------------" );
				SceneSelect.Items.AddRange( OBS_sceneList.ToArray() );

				//Dataset列リスト更新
				( DataSetEditor.Columns[ 1 ] as DataGridViewComboBoxColumn ).Items.Clear();
				( DataSetEditor.Columns[ 1 ] as DataGridViewComboBoxColumn ).Items.AddRange( OBS_SceneItemList.ToArray() );

				//OBStransition
				SceneTransition.Items.Clear();
				SceneTransition.Items.Add( "-------------" );
				foreach( string orow in transitions ) {
					SceneTransition.Items.Add( orow );
				}
				// The earlier scene and transition are put back only while a dataset is selected.
				// A name no longer reported by OBS is added back so the saved choice is not lost.
				if( lastDataSetList >= 0 ) {
					if( SceneSelect.Items.IndexOf( scene ) < 0 ) SceneSelect.Items.Add( scene );
					SceneSelect.Text = scene;
					if( SceneTransition.Items.IndexOf( transition ) < 0 ) SceneTransition.Items.Add( transition );
					SceneTransition.Text = transition;
				}

			}
		}

		//OBSのシーン変更
		public void Change_OBSScene( string SceneName ) {
			try {
				// Does nothing while disconnected; errors from the request are logged.
				if( _obs != null && _obs.isConnected ) {
					_obs.SetCurrentScene( SceneName );
				}
			} catch( Exception ex ) {
				if( InvokeRequired ) {
					this.Invoke( ( Action ) ( () => {
						LogList.Items.Add( "ErrorOccupt,Change_OBSScene," + ex.Message );
					} ) );
				} else {
					LogList.Items.Add( "ErrorOccupt,Change_OBSScene," + ex.Message );
				}
			}
		}

		//シーントランジションの変更
		public void Change_OBSTransition( string TransitionName ) {
			try {
				// Same guard and logging as Change_OBSScene, for the transition.
				if( _obs != null && _obs.isConnected ) {
					_obs.SetCurrentSceneTransition( TransitionName );
				}
			} catch( Exception ex ) {
				if( InvokeRequired ) {
					this.Invoke( ( Action ) ( () => {
						LogList.Items.Add( "ErrorOccupt,Change_OBSTransition," + ex.Message );
					} ) );
				} else {
					LogList.Items.Add( "ErrorOccupt,Change_OBSTransition," + ex.Message );
				}
			}
		}

		//設定データセーブ
		private void Setting_Save( object sender , EventArgs e ) {
			// Until isLoaded is set, calls return at once, so control values are not written back
			// before the saved ones have been loaded.
			if( this.isLoaded == false ) {
				return;
			}
			Properties.Settings.Default.AutoConnect_OBS = AutoConnect_OBS.Checked;
			Properties.Settings.Default.AutoConnect_OSC = AutoConnect_OSC.Checked;

			Properties.Settings.Default.VMCSendIP = VMCSendIP.Text;
			Properties.Settings.Default.VMCSendPort = VMCSendPort.Value;
			Properties.Settings.Default.VMCPort = VMCPort.Value;

			Properties.Settings.Default.OBSAddr = OBSAddr.Text;
			Properties.Settings.Default.OBSPort = OBSPort.Value;
			Properties.Settings.Default.OBSPass = OBSPass.Text;

			Properties.Settings.Default.UseOBSFileMode = UseOBSFileMode.Checked;
			Properties.Settings.Default.OBSFileDir = OBSFileDir.Text;

			Properties.Settings.Default.blankNoSend = blankNoSend.Checked;

			Properties.Settings.Default.EnableSequence = EnableSequence.Checked;
			Properties.Settings.Default.loopSequence = loopSequence.Checked;
			Properties.Settings.Default.HttpInterface = HttpInterface.Checked;
			Properties.Settings.Default.HttpInterfacePort = HttpInterfacePort.Value;

			Properties.Settings.Default.UseVciLuaScript = UseVciLuaScript.Checked;
			Properties.Settings.Default.VciLuaScriptDir = VciLuaScriptDir.Text;

			Properties.Settings.Default.RunSequenceLimitOne = RunSequenceLimitOne.Checked;

			Properties.Settings.Default.LoadbeforeClear = LoadbeforeClear.Checked;

			Properties.Settings.Default.SelectBaseDir = BaseDirectory.Text;

			// Settings are stored first, then the dataset file is rewritten on every save.
			Properties.Settings.Default.Save();
			Save_DataSet( this.ConfigRoot_Path + @"\dataset.dat" );
		}

		//設定データロード
		private void Setting_Load( object sender , EventArgs e ) {
			// Mirrors Setting_Save field by field, then reads the dataset file from the same path.
			AutoConnect_OBS.Checked = Properties.Settings.Default.AutoConnect_OBS;
			AutoConnect_OSC.Checked = Properties.Settings.Default.AutoConnect_OSC;

			VMCSendIP.Text = Properties.Settings.Default.VMCSendIP;
			VMCSendPort.Value = Properties.Settings.Default.VMCSendPort;
			VMCPort.Value = Properties.Settings.Default.VMCPort;

			OBSAddr.Text = Properties.Settings.Default.OBSAddr;
			OBSPort.Value = Properties.Settings.Default.OBSPort;
			OBSPass.Text = Properties.Settings.Default.OBSPass;

			UseOBSFileMode.Checked = Properties.Settings.Default.UseOBSFileMode;
			OBSFileDir.Text = Properties.Settings.Default.OBSFileDir;

			blankNoSend.Checked = Properties.Settings.Default.blankNoSend;

			EnableSequence.Checked = Properties.Settings.Default.EnableSequence;
			loopSequence.Checked = Properties.Settings.Default.loopSequence;
			// The port is assigned before the checkbox, so anything reacting to the checkbox
			// already sees the loaded port.
			HttpInterfacePort.Value = Properties.Settings.Default.HttpInterfacePort;
			HttpInterface.Checked = Properties.Settings.Default.HttpInterface;

			UseVciLuaScript.Checked = Properties.Settings.Default.UseVciLuaScript;
			VciLuaScriptDir.Text = Properties.Settings.Default.VciLuaScriptDir;

			RunSequenceLimitOne.Checked = Properties.Settings.Default.RunSequenceLimitOne;

			LoadbeforeClear.Checked = Properties.Settings.Default.LoadbeforeClear;

			BaseDirectory.Text = Properties.Settings.Default.SelectBaseDir;

			Load_DataSet( this.ConfigRoot_Path + @"\dataset.dat" );
		}

		//DataSetを出力
		private void Save_DataSet( string Filename ) {
			//編集したものを取り込む
			DataSetList_SelectedIndexChanged( null , null );
			// Any failure, including the file write, is logged, and no exception leaves this
			// method.
			try {
				string wrt = "";
				var jlc_listdata = new JsonListConverter();
				var jlc_wdat_name = new JsonListConverter();
				var jlc_wdat_scene = new JsonListConverter();
				var jlc_wdat_transition = new JsonListConverter();
				var jc_wdat_wobh = new JsonConverter();
				var jlc_seqset = new JsonListConverter();
				var jlc_seqmset = new JsonListConverter();
				var jlc_quickset = new JsonListConverter();
				//データセットを外部形式に変換
				for( int i = 0 ; i < Rule_DataSet.Count ; i++ ) {
					JsonListConverter jlc_wdat2 = new JsonListConverter();
					List<DataSet> dt = Rule_DataSet[ i ];
					jlc_wdat2.Clear();
					for( int ii = 0 ; ii < dt.Count ; ii++ ) {
						var jc_wdat3 = new JsonConverter();
						jc_wdat3.Clear();
						jc_wdat3.Item[ "enable" ] = dt[ ii ].enable;
						jc_wdat3.Item[ "sourceName" ] = dt[ ii ].sourceName;
						jc_wdat3.Item[ "fileName" ] = dt[ ii ].fileName;
						jc_wdat3.Item[ "visible" ] = dt[ ii ].visible;
						jc_wdat3.Item[ "text" ] = dt[ ii ].text;
						jlc_wdat2.Item.Add( jc_wdat3 );
					}
					// Each dataset's rows are stored as its own JSON text, so DataSetValue is a
					// list of JSON strings.
					jlc_listdata.Item.Add( jlc_wdat2.Text );
					jlc_wdat_name.Item.Add( Rule_DataSetName[ i ] );
					jlc_wdat_scene.Item.Add( Rule_DataSetScene[ i ] );
					jlc_wdat_transition.Item.Add( Rule_DataSetTransition[ i ] );
				}
				//シーケンスデータを外部形式に変換
				for( int i = 0 ; i < Rule_SequenceFrame.Count ; i++ ) {
					JsonListConverter jlc_seq = new JsonListConverter();
					var jc_S = new JsonConverter();
					List<SequenceSet> dt = Rule_SequenceSet[ i ];
					SequenceMainFrame dtM = Rule_SequenceFrame[ i ];
					jlc_seq.Clear();
					for( int ii = 0 ; ii < dt.Count ; ii++ ) {
						jc_S = new JsonConverter();
						jc_S.Clear();
						jc_S.Item[ "enable" ] = dt[ ii ].enable;
						jc_S.Item[ "expression_mode" ] = dt[ ii ].expression_mode;
						jc_S.Item["runSourceName"] = dt[ ii ].runSourceName;
						jc_S.Item[ "param" ] = dt[ ii ].Param;
						// Times are stored as total seconds, e.g. 1.5 for 1500 ms.
						jc_S.Item[ "time" ] = dt[ ii ].time.TotalSeconds;
						jlc_seq.Item.Add( jc_S );
					}
					// Here the step converter itself is added, not its Text as done for datasets.
					jlc_seqset.Item.Add( jlc_seq );
					jc_S = new JsonConverter();
					jc_S.Clear();
					jc_S.Item[ "enable" ] = dtM.enable;
					jc_S.Item[ "loopMode" ] = dtM.loopMode;
					jc_S.Item["Name"] = dtM.Name;
					jlc_seqmset.Item.Add( jc_S );
				}
				//サイズデータを外部形式に変換
				foreach( var osi in OBS_ItemHeight ) {
					// Row heights are saved under their own keys in one object.
					jc_wdat_wobh.Item[ osi.Key ] = osi.Value;
				}
				//クイック設定データを変換
				for( int i = 0 ; i < QuickButtonList.Length ; i++ ) {
					var jc_quick = new JsonConverter();
					// A button with no Tag is saved with position 0.
					jc_quick.Item[ "position" ] = ( QuickButtonList[ i ].Tag != null ? QuickButtonList[ i ].Tag : 0 );
					// The colour is stored as a single signed ARGB integer.
					jc_quick.Item[ "color" ] = QuickButtonList[ i ].BackColor.ToArgb();
					jlc_quickset.Item.Add( jc_quick.Text );
				}
				// The top-level object has eight keys, and each value is the serialized text of
				// one part.
				wrt = new JsonConverter() {
					Item = {
						[ "DataSetHeight" ] = jc_wdat_wobh.Text,
						[ "DataSetName" ] = jlc_wdat_name.Text,
						[ "DataSetScene" ] = jlc_wdat_scene.Text,
						[ "DataSetTransition" ] = jlc_wdat_transition.Text,
						[ "DataSetValue" ] = jlc_listdata.Text,
						[ "SequenceSet" ] = jlc_seqset.Text,
						[ "SequenceFrame" ] = jlc_seqmset.Text,
						[ "QuickSet" ] = jlc_quickset.Text
					}
				}.Text;

				// The file is overwritten, and WriteLine adds a trailing newline after the JSON.
				using( var sw = new StreamWriter( Filename ) ) {
					sw.WriteLine( wrt );
				}
			} catch( Exception ex ) {
				if( InvokeRequired ) {
					this.Invoke( ( Action ) ( () => {
						LogList.Items.Add( "ErrorOccupt,Save_DataSet," + ex.Message );
					} ) );
				} else {
					LogList.Items.Add( "ErrorOccupt,Save_DataSet," + ex.Message );
				}
			}
		}
	}
}
