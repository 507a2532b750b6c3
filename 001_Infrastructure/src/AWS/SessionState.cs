/*
 * Holds session values on top of AppSettings and raises events when some of them change. The
 * Title, Credential and Label setters notify subscribers. A Credential assignment also copies its
 * DatabaseName into Label, so one assignment can raise CredentialChanged and then LabelChanged.
 * The other properties store plain values with preset defaults, and DefaultLifetime is computed on
 * each read.
 */
using System;
using System.Threading.Tasks;
using JaldaTra.Application.CustomerSystem;

namespace JaldaTra.Infrastructure.AWS
{
    public class SessionState : AppSettings
    {
        public event EventHandler TitleCleared;

        public event EventHandler TitleAssigned;

        public event EventHandler<string> LabelChanged;

        public event EventHandler<string> CredentialChanged;

        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                // Both title events fire before the field is updated, so a handler that reads
                // Title still sees the old value. Assigning an empty string raises TitleCleared.
                if (string.IsNullOrEmpty(value))
                {
                    EventHandler eventHandler = this.TitleCleared;
                    if (eventHandler != null)
                    {
                        eventHandler(this, EventArgs.Empty);
                    }
                }
                // TitleAssigned fires only on a change from an empty title to a non-empty one.
                // Changing one non-empty title to another raises neither event.
                if (this.title == string.Empty && value != string.Empty)
                {
                    EventHandler eventHandler2 = this.TitleAssigned;
                    if (eventHandler2 != null)
                    {
                        eventHandler2(this, EventArgs.Empty);
                    }
                }
                this.title = value;
            }
        }

        public CognitoEnvironment Environment
        {
            get
            {
                return this.environment;
            }
            set
            {
                this.environment = value;
            }
        }

        public ConnectionSettings Credential
        {
            get
            {
                return this.credential;
            }
            set
            {
                // The field is stored before the event is raised, so a handler that reads
                // Credential sees the new value.
                this.credential = value;
                EventHandler<string> eventHandler = this.CredentialChanged;
                if (eventHandler != null)
                {
                    // When a subscriber is attached, a null credential or a null HostName throws
                    // here. By then the field has already been replaced, and Label is left
                    // unchanged. With no subscriber, nothing throws.
                    eventHandler(this, this.credential?.HostName ?? throw new InvalidOperationException(EnabledGate.DecodeString(string.Empty, 10, "KXIMMLGFSWGUIO3HJCW115NIGHKP5XZV4OVGZYS9WK5HKRH1ND")));
                }
                // Copies the database name into Label. Label raises LabelChanged only when that
                // name is non-empty, so a null credential clears Label without raising any event.
                this.Label = this.credential?.DatabaseName;
            }
        }

        public string Endpoint
        {
            get
            {
                return this.endpoint;
            }
            set
            {
                this.endpoint = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }

        public Func<Task> TokenFactory
        {
            get
            {
                return this.tokenFactory;
            }
            set
            {
                this.tokenFactory = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        public DateTime ExpiresAt
        {
            get
            {
                return this.expiresAt;
            }
            set
            {
                this.expiresAt = value;
            }
        }

        public TimeSpan DefaultLifetime
        {
            get
            {
                // Computed on each read from NetworkDefaults.MaxRetries, taken as minutes. For
                // example, a value of 3 gives a lifetime of three minutes.
                return TimeSpan.FromMinutes(NetworkDefaults.MaxRetries);
            }
        }

        public TimeSpan Timeout
        {
            get
            {
                return this.timeout;
            }
            set
            {
                this.timeout = value;
            }
        }

        public string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
                // The new value is always stored, but a null or empty label is never announced.
                if (!string.IsNullOrEmpty(this.label))
                {
                    EventHandler<string> eventHandler = this.LabelChanged;
                    if (eventHandler != null)
                    {
                        eventHandler(this, this.label);
                    }
                }
            }
        }

        public string Organization
        {
            get
            {
                return this.organization;
            }
            set
            {
                this.organization = value;
            }
        }

        public Guid SessionId
        {
            get
            {
                return this.sessionId;
            }
            set
            {
                this.sessionId = value;
            }
        }

        public string Locale
        {
            get
            {
                return this.locale;
            }
            set
            {
                this.locale = value;
            }
        }

        /// <summary>
        /// The attribute keeps this field out of serialization, and internal access lets other code
        /// in the same assembly read and write it.
        /// </summary>
        [NonSerialized]
        internal string pendingText;

        /// <summary>
        /// The environment, credential, token factory and label start as null, and sessionId starts
        /// as Guid.Empty until they are assigned.
        /// </summary>
        private CognitoEnvironment environment;

        private ConnectionSettings credential;

        private Func<Task> tokenFactory;

        private string label;

        private Guid sessionId;

        /// <summary>
        /// The title starts as an empty string, so the first non-empty Title raises TitleAssigned.
        /// </summary>
        private string title = string.Empty;

        private string endpoint = string.Empty;

        private string userName = string.Empty;

        private string displayName = string.Empty;

        /// <summary>
        /// The expiry starts at DateTime.MaxValue until a caller assigns a real time.
        /// </summary>
        private DateTime expiresAt = DateTime.MaxValue;

        /// <summary>
        /// The initial timeout takes NetworkDefaults.Port as milliseconds. For example, a value of
        /// 500 would give half a second.
        /// </summary>
        private TimeSpan timeout = TimeSpan.FromMilliseconds(NetworkDefaults.Port);

        private string organization = string.Empty;

        private string locale = string.Empty;
    }
}
