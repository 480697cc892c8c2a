/*
 * Builds a sorted, bindable list with one HicSettingsObj for each code returned by
 * ApplicationSettings.GetSupportedHicCodes, filled with that code's default name and portal type
 * and ordered by HicCode. Each HicSettingsObj raises PropertyChanged only when a value really
 * changes. A PortalType change also raises the event for PortalTypeText, which is derived from it,
 * so bound views refresh both.
 */
using valvivex.eNeschopenka.UI.Components;
using ECommunication.Properties;
using System.ComponentModel;
using System.Diagnostics;

namespace ECommunication.UI.Settings {
    internal class HicSettingsCol : SortedCollection<HicSettingsObj> {
        public HicSettingsCol() {
            foreach (var hicCode in ApplicationSettings.Instance.GetSupportedHicCodes()) {
                var hicSettings = new HicSettingsObj();
                hicSettings.HicCode = hicCode;
                hicSettings.HicName = ApplicationSettings.GetDefaultNameForHic(hicCode);
                hicSettings.PortalType = ApplicationSettings.GetDefaultPortalTypeForHic(hicCode);
                this.Add(hicSettings);
            }
            // Sort takes the property name, set here after every row has been added.
            this.Sort = nameof(HicSettingsObj.HicCode);
        }
    }

    [DebuggerDisplay("Hic: {HicCode}; Name: {HicName}")]
    internal class HicSettingsObj : INotifyPropertyChanged {
        /// <summary>
        /// PortalUrl and UseMailboxes are not filled by the collection constructor, so they stay
        /// null and false until set.
        /// </summary>
        private string? _hicCode;
        private string? _hicName;
        private string? _portalUrl;
        private PortalType? _portalType;
        private bool _useMailboxes;

        public string? HicCode {
            get { return this._hicCode; }
            set {
                // Assigning an equal value raises no event; strings compare by value, so a
                // distinct instance with the same text counts as unchanged.
                if (HicCode != value) {
                    this._hicCode = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.HicCode)));
                }
            }
        }

        public string? HicName {
            get { return this._hicName; }
            set {
                if (HicName != value) {
                    this._hicName = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.HicName)));
                }
            }
        }

        public string? PortalUrl {
            get { return this._portalUrl; }
            set {
                if (PortalUrl != value) {
                    this._portalUrl = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.PortalUrl)));
                }
            }
        }

        public PortalType? PortalType {
            get { return _portalType; }
            set {
                if (PortalType != value) {
                    _portalType = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(PortalType)));
                    // PortalTypeText has no field of its own, so its change is announced here
                    // together with PortalType.
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(PortalTypeText)));
                }
            }
        }

        public bool UseMailboxes {
            get { return _useMailboxes; }
            set {
                if (UseMailboxes != value) {
                    _useMailboxes = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(UseMailboxes)));
                }
            }
        }

        public string? PortalTypeText {
            get { return TranslatePortalType(PortalType); }
        }

        internal static string? TranslatePortalType(PortalType? portalType) {
            // A missing portal type shows as an empty string instead of throwing.
            if (portalType is null) { return string.Empty; }

            switch (portalType.Value) {
                case ECommunication.PortalType.PortalZP:
                    return Resources.PORTAL_ZP;
                case ECommunication.PortalType.SOLBEDEX:
                    return Resources.PORTAL_SOLBEDEX;
                case ECommunication.PortalType.PVZP:
                    return Resources.PORTAL_PVZP;
                case ECommunication.PortalType.VZP:
                    return Resources.PORTAL_VZP;
                default:
                    // Any value outside the four handled members throws
                    // InvalidEnumArgumentException.
                    throw new InvalidEnumArgumentException("portalType", (int)portalType.Value, typeof(PortalType));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) {
            // With no subscribers the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, e);
        }
    }
}
