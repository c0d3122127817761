// Stand-in for the game's server: answers the game's API requests over HTTP from the content files, and records and prints the change events it receives.
// It keeps the user's order ticket queue for the run: a change event that names a ticket takes it from the queue, and a
// refill request adds a new round of the content's tickets, each id followed by the round's number. Its clock is the
// host's: the wall clock at its start, advanced by the seconds that the host's clock has run since.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using Belsavel.OrderBoard;

namespace GameServer {

	public sealed class Server : IDisposable {
		const string kRequestPath = "/api/";
		const string kTicketListKey = "OrderBoardTicketList";

		readonly HttpListener _listener = new HttpListener();
		readonly Content _content;
		readonly TextWriter _log;
		readonly Func<float> _clock;
		readonly long _startTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		readonly List<ProtobufMessage> _changeEvents = new List<ProtobufMessage>();
		OrderTicketListMessage _tickets;
		int _ticketRounds;

		/// <summary>
		/// Listens at the url, such as http://127.0.0.1:8131/, and serves the content of the folder; the clock gives the
		/// host's seconds since its start.
		/// </summary>
		public Server(string url, string contentDirectory, TextWriter log, Func<float> clock) {
			_content = new Content(contentDirectory);
			_log = log;
			_clock = clock;
			_listener.Prefixes.Add(url);
			_listener.Start();
			new Thread(Listen) { IsBackground = true }.Start();
		}

		/// <summary>
		/// The change events received so far, in order; a wrapped event stands inside its wrapper.
		/// </summary>
		public IReadOnlyList<ProtobufMessage> ChangeEvents {
			get {
				lock (_changeEvents) {
					return _changeEvents.ToList();
				}
			}
		}

		void Listen() {
			while (_listener.IsListening) {
				HttpListenerContext context;
				try {
					context = _listener.GetContext();
				}
				catch (HttpListenerException) {
					return;
				}
				catch (ObjectDisposedException) {
					return;
				}
				var response = new ResponseMessage();
				try {
					Answer(context.Request, response);
				}
				catch (Exception e) {
					response.errorMessage = e.Message;
					_log.WriteLine("server: " + e.Message);
				}
				response.serverTime = _startTime + (long)_clock();
				byte[] body = response.Serialize();
				context.Response.ContentType = "application/octet-stream";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		void Answer(HttpListenerRequest request, ResponseMessage response) {
			string key = request.Url.AbsolutePath.StartsWith(kRequestPath) ? request.Url.AbsolutePath.Substring(kRequestPath.Length) : "";
			byte[] body;
			using (var stream = new MemoryStream()) {
				request.InputStream.CopyTo(stream);
				body = stream.ToArray();
			}
			var message = Messages.Decode(key, body);
			if (message is LoginMessage login) {
				response.gameContext.AddRange(_content.GameContext());
				_log.WriteLine("server: login " + login.RequestMessage.userId + "; game context: " + string.Join(", ", response.gameContext.Select(entry => entry.key)));
			}
			else if (message is ChangeEventsMessage changeEvents) {
				foreach (var entry in changeEvents.changeEvents) {
					var changeEvent = Messages.Decode(entry.key, entry.data);
					lock (_changeEvents) {
						_changeEvents.Add(changeEvent);
					}
					var ticketId = changeEvent.GetType().GetField("ticketId")?.GetValue(changeEvent) as string;
					Tickets().tickets.RemoveAll(ticket => ticket.id == ticketId);
					_log.WriteLine("server: change event " + Messages.Describe(changeEvent));
				}
			}
			else if (message is OrderBoardUpdateTicketsMessage) {
				var round = (OrderTicketListMessage)_content.Message(kTicketListKey);
				_ticketRounds++;
				round.tickets.ForEach(ticket => ticket.id += "." + _ticketRounds);
				Tickets().tickets.AddRange(round.tickets);
				response.gameContext.Add(new SerializedMessage { key = kTicketListKey, data = Tickets().Serialize() });
				_log.WriteLine("server: order tickets " + string.Join(", ", Tickets().tickets.Select(ticket => ticket.id)));
			}
			else if (message is FBLoginLinkMessage link) {
				_log.WriteLine("server: facebook link " + link.fbuid);
			}
			else {
				throw new InvalidOperationException("no answer for " + key);
			}
		}

		OrderTicketListMessage Tickets() {
			return _tickets ?? (_tickets = (OrderTicketListMessage)_content.Message(kTicketListKey));
		}

		public void Dispose() {
			_listener.Close();
		}
	}
}
