/*
 * Runs a TCP server for a phone and reads each received file as XML. Each file is routed by the
 * name of its root element and answered with a serialized COperationResponse, followed by the
 * initial data after a good password. Server callbacks pass through _onUi, so all state and the
 * log are changed on the UI thread. m_authorized belongs to the current connection: it is cleared
 * on every connect and close, set by an Authorize_info file, and required before ExportOperations
 * is imported. setConfiguration must come before setDatabase or startListening, because both read
 * m_cfg.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using CommonClasses;
using MobileCommonClasses;
using MobileExchangeSchemat;

namespace ExpensesControls
{
	/// <summary>
	/// Data exchange with the phone over TCPFileTransfer, listening on Configuration.PortNr. The phone
	/// authorizes with CAuthorize and gets a COperationResponse, then, on success, the initial data
	/// (accounts, persons, categories); a CExportOperations sent after that is imported.
	/// </summary>
	public partial class MobileSynchronizeControl : UserControl
	{
		private AppConfiguration m_cfg;
		private CDatabaseManipulator m_db;
		private TCPFileTransfer.FileClientServer m_server;
		/// <summary>
		/// This is true only after a matching password on the current connection.
		/// </summary>
		private bool m_authorized;

		public MobileSynchronizeControl()
		{
			InitializeComponent();
			CViewHelpers.firstInTableCell(this);
		}

		public bool IsListening
		{
			get { return m_server != null; }
		}

		public void setConfiguration(AppConfiguration _cfg)
		{
			m_cfg = _cfg;
		}

		public void setDatabase(CDatabaseManipulator _db)
		{
			m_db = _db;
			// Listening starts automatically here only if setConfiguration was called earlier;
			// otherwise it waits for the Start button.
			if (m_cfg != null && m_cfg.startListeningAutomatically)
				startListening();
		}

		public void startListening()
		{
			int v_port;
			// A second start while a server exists is ignored, so at most one server runs.
			if (m_server != null)
				return;
			// The port is kept as text in the configuration; a non-numeric value is logged and no
			// server is created.
			if (!int.TryParse(m_cfg.PortNr, out v_port))
			{
				_log("No valid port in the configuration: " + m_cfg.PortNr);
				return;
			}
			m_server = new TCPFileTransfer.FileClientServer();
			// Callbacks may arrive on other threads, so each one goes through _onUi before it
			// touches m_authorized or the log.
			m_server.EventClientConnected = (id, ep) => _onUi(() => { m_authorized = false; _log("Phone connected from " + ep); });
			m_server.EventConnectionClosed = id => _onUi(() => { m_authorized = false; _log("Connection closed"); });
			m_server.EventFileReceived = ms => _onUi(() => _receive(ms.ToArray()));
			m_server.listen(v_port);
			_log("Listening on port " + v_port);
			_showState();
		}

		public void stopListening()
		{
			if (m_server == null)
				return;
			m_server.stop();
			m_server = null;
			_log("Stopped");
			_showState();
		}

		public void closingProc()
		{
			stopListening();
		}

		private void _receive(byte[] _file)
		{
			// Any failure in parsing, deserializing or importing is logged and answered with a
			// failed response, so the phone still gets a reply.
			try
			{
				_handleFile(_file);
			}
			catch (Exception e)
			{
				_log("Refused a file: " + e.Message);
				_send(new COperationResponse { m_success = false, m_error_info = e.Message });
			}
		}

		private void _handleFile(byte[] _file)
		{
			string v_root;
			// Only the root element name is read at first, to choose the type that the whole
			// buffer is then deserialized into.
			using (XmlReader v_reader = XmlReader.Create(new MemoryStream(_file)))
			{
				v_reader.MoveToContent();
				v_root = v_reader.LocalName;
			}
			_log("Received " + v_root + " (" + _file.Length + " bytes)");
			if (v_root == "Authorize_info")
			{
				CAuthorize v_authorize = CSerializer<CAuthorize>.load(new MemoryStream(_file));
				// A null password on either side counts as empty, so two missing passwords match.
				m_authorized = (v_authorize.m_password ?? "") == (m_cfg.getPassword() ?? "");
				// The response is sent before the initial data, so the phone receives them in that
				// order.
				_send(new COperationResponse { m_success = m_authorized, m_error_info = m_authorized ? "" : "Wrong password" });
				if (m_authorized)
					_send(_initialData());
			}
			else if (v_root == "ExportOperations" && m_authorized)
			{
				bool v_imported = m_db.importExternalData(new MemoryStream(_file));
				_send(new COperationResponse { m_success = v_imported, m_error_info = v_imported ? "" : "The operations point at unknown categories" });
			}
			else
				_send(new COperationResponse { m_success = false, m_error_info = m_authorized ? "Unknown file" : "Not authorized" });
		}

		private CExpensesInitialData _initialData()
		{
			CExpensesInitialData v_data = new CExpensesInitialData();
			v_data.m_accounts.AddRange(m_db.getBankAccounts().Select(a => new MobileExchangeSchemat.CBankAccount { BankID = a.m_account_id, DisplayName = a.m_display_name }));
			v_data.m_persons.AddRange(m_db.getPersons().Select(p => new MobileExchangeSchemat.CPerson { PersonID = p.m_person_id, DisplayName = p.m_display_name }));
			m_db.createExportCategoriesObject(v_data.ExportCategories, false);
			return v_data;
		}

		private void _send<T>(T _obj) where T : class
		{
			MemoryStream v_stream = new MemoryStream();
			CSerializer<T>.save(_obj, v_stream);
			m_server.sendFile(v_stream.ToArray());
			_log("Sent " + typeof(T).Name);
		}

		private void _onUi(Action _action)
		{
			// BeginInvoke queues the action on the UI thread and returns without waiting for it.
			if (InvokeRequired)
				BeginInvoke(_action);
			else
				_action();
		}

		private void _log(string _text)
		{
			m_log.Items.Add(DateTime.Now.ToLongTimeString() + "  " + _text);
			// Scrolls the list so the newest line stays visible.
			m_log.TopIndex = m_log.Items.Count - 1;
		}

		private void _showState()
		{
			m_state.Text = m_server != null ? "Listening on port " + m_cfg.PortNr : "Not listening";
			m_start.Enabled = m_server == null;
			m_stop.Enabled = m_server != null;
		}

		private void OnStartClick(object sender, EventArgs e)
		{
			startListening();
		}

		private void OnStopClick(object sender, EventArgs e)
		{
			stopListening();
		}
	}
}
