/*
 * Talks to an FTP server over one control connection and opens a new passive-mode data socket for
 * each file transfer. Login opens the TCP connection, checks the 220 greeting, sends USER and
 * PASS, and applies the transfer type again. Every later command line is written by sende, which
 * reads the reply through leseAntwort. erwarte turns any reply whose three-digit code is not among
 * the accepted ones into an exception carrying the reply text. The client, stream and reader
 * fields are shared by all commands, so Login must run first, and Close resets the client to null.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace OBVOVO.EZVTransfer.Core
{
    /// <summary>
    /// FTP-Client für den FTP-Server der IBM i (AS/400): Anmelden, Namensformat,
    /// Bibliothek wechseln, Datei holen und senden (passiv), Programm per RCMD starten.
    /// </summary>
    public class FtpClient
    {
        private const int STD_PORT = 21;
        private const int STD_TIMEOUT = 60; // Sekunden

        private string _server = "";
        private string _username = "";
        private string _password = "";
        /// <summary>
        /// Used for both the control socket and the data sockets as seconds * 1000, so the default
        /// 60 gives 60000 ms read and write timeouts.
        /// </summary>
        private int _timeoutSeconds;
        private int _port;
        private bool _binaryMode = true;
        private string _tabelle = "";

        /// <summary>
        /// Set by Login and reset to null by Close; sende throws InvalidOperationException while it
        /// is null, and BinaryMode sends TYPE only when it is set.
        /// </summary>
        private TcpClient _client;
        private StreamReader _reader;
        private NetworkStream _stream;

        public FtpClient()
            : this("", "", "")
        { }

        public FtpClient(string server, string username, string password)
            : this(server, username, password, STD_TIMEOUT, STD_PORT)
        { }

        public FtpClient(string server, string username, string password, int timeoutSeconds, int port)
        {
            // Assigning through the properties maps null to an empty string, so these fields never
            // hold null.
            Server = server;
            Username = username;
            Password = password;
            _timeoutSeconds = timeoutSeconds;
            _port = port;
        }

        #region Eigenschaften

        public string Server
        {
            get { return _server; }
            set { _server = value ?? ""; }
        }

        public string Username
        {
            get { return _username; }
            set { _username = value ?? ""; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value ?? ""; }
        }

        /// <summary>Binär (TYPE I) oder ASCII (TYPE A); bei bestehender Verbindung wird sofort umgeschaltet.</summary>
        public bool BinaryMode
        {
            get { return _binaryMode; }
            set
            {
                _binaryMode = value;
                // Without a connection only the flag is stored and Login applies it later. With a
                // connection, a reply other than 200 throws after the flag has already changed.
                if (_client != null)
                    sendeBefehl(value ? "TYPE I" : "TYPE A", 200);
            }
        }

        /// <summary>Die entfernte Datei, in die Upload() schreibt.</summary>
        public string Tabelle
        {
            get { return _tabelle; }
            set { _tabelle = value ?? ""; }
        }

        #endregion

        #region Befehle

        /// <summary>Verbindet und meldet an. False, wenn der Server die Anmeldung ablehnt.</summary>
        public bool Login()
        {
            // Drops any earlier connection first, so a second Login replaces the old connection
            // instead of adding one.
            Close();

            _client = new TcpClient();
            _client.ReceiveTimeout = _client.SendTimeout = _timeoutSeconds * 1000;
            _client.Connect(_server, _port);
            _stream = _client.GetStream();
            // One reader is kept for the whole connection because it buffers; a new reader per
            // reply could lose lines that are already buffered.
            _reader = new StreamReader(_stream, Encoding.Default);
            // The server speaks first; anything but 220 throws before any credentials are sent.
            erwarte(leseAntwort(), 220);

            string antwort = sende("USER " + _username);
            // 331 asks for a password. A server that accepts the user name alone answers 230 at
            // once, and PASS is then skipped.
            if (code(antwort) == 331)
                antwort = sende("PASS " + _password);

            // Only 530 (login refused) becomes false, after closing; any other unexpected code
            // throws in erwarte below.
            if (code(antwort) == 530)
            {
                Close();
                return false;
            }

            erwarte(antwort, 230);
            BinaryMode = _binaryMode;
            return true;
        }

        /// <summary>Setzt das Namensformat zurück (NAMEFMT 0: Bibliothek/Datei.Member).</summary>
        public void SetNamefmt()
        {
            sendeBefehl("SITE NAMEFMT 0", 250);
        }

        public void ChangeDir(string dir)
        {
            // Only 250 counts as success; a missing library or directory throws with the server's
            // reply text.
            sendeBefehl("CWD " + dir, 250);
        }

        /// <summary>Holt die entfernte Datei in die lokale Datei.</summary>
        public void Download(string remote, string local)
        {
            // The data socket is connected before RETR is sent, as passive mode needs; leaving the
            // using block closes it.
            using (Socket daten = oeffneDaten())
            {
                // 150 (opening data connection) and 125 (already open) both mean the transfer is
                // starting.
                erwarte(sende("RETR " + remote), 150, 125);
                // FileMode.Create overwrites an existing local file. The NetworkStream does not
                // own the socket, so only the outer using closes it.
                using (FileStream fs = new FileStream(local, FileMode.Create, FileAccess.Write))
                using (NetworkStream ns = new NetworkStream(daten, false))
                {
                    ns.CopyTo(fs);
                }
            }
            // The completion reply is read only after the data socket is closed; 226 and 250 both
            // count as success.
            erwarte(leseAntwort(), 226, 250);
        }

        /// <summary>Schreibt die lokale Datei in die entfernte Datei 'Tabelle'.</summary>
        public void Upload(string local)
        {
            using (Socket daten = oeffneDaten())
            {
                // The target is the Tabelle property rather than a parameter, so Tabelle must be
                // set before Upload.
                erwarte(sende("STOR " + _tabelle), 150, 125);
                using (FileStream fs = new FileStream(local, FileMode.Open, FileAccess.Read))
                using (NetworkStream ns = new NetworkStream(daten, false))
                {
                    fs.CopyTo(ns);
                }
                // Ends the sending direction so the server sees the end of the file before the
                // using block closes the socket.
                daten.Shutdown(SocketShutdown.Send);
            }
            erwarte(leseAntwort(), 226, 250);
        }

        /// <summary>Startet ein Programm auf der AS/400 (Remote Command).</summary>
        public void StarteAS400Job(string program, string parameter)
        {
            // For program X and parameter 1 the command line is RCMD CALL PGM(X) PARM('1'), and
            // only 250 counts as success.
            sendeBefehl("RCMD CALL PGM(" + program + ") PARM('" + parameter + "')", 250);
        }

        /// <summary>Meldet ab (QUIT) und schließt die Verbindung.</summary>
        public void Close()
        {
            // Returns at once when there was never a connection or it is already closed, so Close
            // may be called repeatedly.
            if (_client == null)
                return;

            try
            {
                // QUIT is best effort: a failure is logged as a warning, and finally still closes
                // and clears the client.
                if (_client.Connected)
                    sende("QUIT");
            }
            catch (Exception ex)
            {
                Logger.Log(ex, LL.Medium, LT.Warning, 1, LC.CoreFtpClient);
            }
            finally
            {
                _client.Close();
                _client = null;
            }
        }

        #endregion

        #region Protokoll

        private Socket oeffneDaten()
        {
            // Antwort: 227 Entering Passive Mode (h1,h2,h3,h4,p1,p2)
            string antwort = sende("PASV");
            erwarte(antwort, 227);
            int auf = antwort.IndexOf('('), zu = antwort.IndexOf(')');
            // If the reply has no parenthesised part, the whole reply is thrown, so the caller
            // sees what the server sent.
            if (auf < 0 || zu < auf)
                throw new Exception(antwort);
            string[] teile = antwort.Substring(auf + 1, zu - auf - 1).Split(',');
            string host = String.Join(".", teile, 0, 4);
            int port = Int32.Parse(teile[4]) * 256 + Int32.Parse(teile[5]);

            // IPv4 only, which matches the four-number address in the PASV reply.
            Socket daten = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            daten.ReceiveTimeout = daten.SendTimeout = _timeoutSeconds * 1000;
            try
            {
                daten.Connect(host, port);
            }
            catch
            {
                // Closes the unconnected socket before rethrowing, so a failed connect does not
                // leave it open.
                daten.Close();
                throw;
            }
            return daten;
        }

        private void sendeBefehl(string befehl, int erwartet)
        {
            erwarte(sende(befehl), erwartet);
        }

        private string sende(string befehl)
        {
            if (_client == null)
                throw new InvalidOperationException("Keine Verbindung zum FTP-Server.");
            // Commands and replies both use Encoding.Default, so non-ASCII characters in names
            // follow the system code page.
            byte[] bytes = Encoding.Default.GetBytes(befehl + "\r\n");
            _stream.Write(bytes, 0, bytes.Length);
            return leseAntwort();
        }

        /// <summary>Liest eine (ggf. mehrzeilige) Antwort; zurück kommt die letzte Zeile.</summary>
        private string leseAntwort()
        {
            string zeile = _reader.ReadLine();
            if (zeile == null)
                throw new Exception("Verbindung vom FTP-Server getrennt.");
            // A line such as '230-Welcome' starts a multi-line reply, which ends at the first line
            // starting with '230 '. Only that last line is returned, so code() sees the final
            // status.
            if (zeile.Length > 3 && zeile[3] == '-')
            {
                string ende = zeile.Substring(0, 3) + " ";
                do
                {
                    zeile = _reader.ReadLine();
                    if (zeile == null)
                        throw new Exception("Verbindung vom FTP-Server getrennt.");
                }
                while (!zeile.StartsWith(ende));
            }
            return zeile;
        }

        private static int code(string antwort)
        {
            int c;
            // Returns 0 for replies shorter than three characters or not starting with three
            // digits. No accepted list in this class contains 0, so erwarte then throws.
            return antwort.Length >= 3 && Int32.TryParse(antwort.Substring(0, 3), out c) ? c : 0;
        }

        private static void erwarte(string antwort, params int[] codes)
        {
            if (Array.IndexOf(codes, code(antwort)) < 0)
                throw new Exception(antwort);
        }

        #endregion
    }
}
