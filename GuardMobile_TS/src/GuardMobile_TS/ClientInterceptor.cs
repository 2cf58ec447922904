/*
 * Watches incoming SMS whose body starts with "GM#", takes the sender number, device name and
 * coordinates from type "10" messages, and shows them on an online map dialog. StartIntercepting
 * must run first; it replaces any earlier interceptor, and StopIntercepting disposes it. Each
 * message passes from the handler through parseSMSNumber for the sender and then
 * ParseLocationAndShow for the map. Static state persists between messages: the interceptor, one
 * reused map form and a flag for the cost warning.
 */
using System;
using System.Windows.Forms;

using InTheHand.WindowsMobile.PocketOutlook;
using InTheHand.WindowsMobile.PocketOutlook.MessageInterception;
using DorsaVia;
using GuardMobile_core;

namespace GuardMobile_TS
{
    public static class ClientInterceptor
    {
        /// <summary>
        /// Only one interceptor exists at a time; null means nothing is intercepting.
        /// </summary>
        private static MessageInterceptor _smsInterceptor = null;
        /// <summary>
        /// Created on the first accepted location and reused for later ones.
        /// </summary>
        private static OnlineMap om = null;
        private static bool infotextneeded = true;

        public static string parseSMSNumber(string address)
        {
            // gets the correct number from a message address 
            address = address.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "");

            // For "Bob (Home) <+49 171-123>", cleaning gives "BobHome<+49171123>" and "+49171123"
            // is returned; without both brackets the cleaned address is returned.
            if ((address.IndexOf("<") >= 0) && (address.IndexOf(">") >= 0))
            {
                address = address.Substring(address.IndexOf("<") + 1);
                // The ">" index is taken after the first cut, so it is the first ">" after the
                // "<".
                address = address.Substring(0, address.IndexOf(">"));
                return address;
            }
            else
            {
                return address;
            }
        }


        public static void StartIntercepting()
        {
            // Repeated calls leave only one live interceptor.
            if (_smsInterceptor != null) { StopIntercepting(); }


            // create the receiver for incoming SMS-Messages
            _smsInterceptor = new MessageInterceptor(InterceptionAction.Notify);
            _smsInterceptor.MessageCondition = new MessageCondition(MessageProperty.Body,
                MessagePropertyComparisonType.StartsWith, "GM#", false);
            _smsInterceptor.MessageReceived += new MessageInterceptorEventHandler(SmsInterceptor_MessageReceived_OnThread);
        }


        public static void StopIntercepting()
        {
            // entfernt den SMS-Receiver 
            if (_smsInterceptor != null)
            {
                _smsInterceptor.Dispose();
                _smsInterceptor = null;
            }
        }


        public static void Restart()
        {
            // stop Intercepting and start again
            StopIntercepting();
            StartIntercepting();
        }


        private static void SmsInterceptor_MessageReceived_OnThread(object sender, MessageInterceptorEventArgs e)
        {
            // parse correct message
            if (e.Message != null)
            {

                // A short or malformed body throws here and the message is ignored without
                // feedback.
                try
                {
                    // Prüft ob Guard Mobile Statusmeldung ist und holt die notwendigen Informationen
                    String Message = ((SmsMessage)e.Message).Body;
                    String Owner = parseSMSNumber(e.Message.From.Address);

                    // Substring(6) skips "GM#", the two type characters and one separator;
                    // "GM#10#Phone#Pos 52.5N,13.4E,Home" gives type "10", device "Phone" and rest
                    // "Pos 52.5N,13.4E,Home".
                    string MessageType = Message.Substring(3, 2);

                    Message = Message.Substring(6);
                    string DeviceName = Message.Substring(0, Message.IndexOf("#"));
                    Message = Message.Substring(Message.IndexOf("#") + 1);

                    if (MessageType.Equals("10"))
                    {
                        // Everything after the last space, here "52.5N,13.4E,Home"; the label
                        // becomes "Phone(+49171123)".
                        string location = Message.Substring(Message.LastIndexOf(" ") + 1);
                        ParseLocationAndShow(DeviceName + "(" + Owner + ")", location);
                    }
                }
                catch (Exception) { }

            }
        }

        private static void ParseLocationAndShow(String sender, String location)
        {
            // Any failure, such as an unparsable coordinate, ends silently without a map.
            try
            {
                // Starting at Yes lets the map show without asking once the warning was accepted.
                DialogResult result = DialogResult.Yes;
                if (infotextneeded)
                {
                    result = MessageBox.Show(ConfigManager.myLanguageManager.Translate("Using this feature may lead into additional costs, because online maps are used for this feature. Do you want to proceed?"),
                       ConfigManager.myLanguageManager.Translate("Device locator map"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    // Asked again after a No; after a Yes, later positions are shown without asking
                    // for the rest of the process run.
                    infotextneeded = result != DialogResult.Yes;
                }


                if (result == DialogResult.Yes)
                {

                    // Callen der Karte!
                    if (om == null) om = new OnlineMap();


                    // Sequenz starten: Breitengrad, Längengrad
                    double latitude = Double.Parse(DorsaVia.Core.ReplaceFloatPointChar(location.Substring(0, location.IndexOf(",") - 1)));
                    // Each parse takes IndexOf(",") - 1 characters, dropping the one before the
                    // comma, so "52.5N,13.4E,Home" yields 52.5 and 13.4 and leaves "Home".
                    location = location.Substring(location.IndexOf(",") + 1);
                    double longitude = Double.Parse(DorsaVia.Core.ReplaceFloatPointChar(location.Substring(0, location.IndexOf(",") - 1)));
                    location = location.Substring(location.IndexOf(",") + 1);

                    // Only the text left after the second comma is shown, not the coordinates.
                    om.SetText(ConfigManager.myLanguageManager.Translate("Device locator map").ToUpper(), sender, location);
                    om.SetCenter(latitude, longitude); // Breiten und Längengrad
                    // Blocks until the map form is closed.
                    om.ShowDialog();
                }
            }
            catch (Exception) { }
        }
    }
}
