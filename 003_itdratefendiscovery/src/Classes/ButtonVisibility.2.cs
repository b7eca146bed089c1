/*
 * Plain data holder pairing an ID with flags for whether the IP, firmware, Flex and web server
 * buttons and the web server on and off toggles are shown.
 */
namespace it.dratefen.discovery.Classes
{
    public class ButtonVisibility
    {
        public string ID { get; set; }
        public bool VisibleIP { get; set; }
        public bool VisibleFW { get; set; }
        public bool VisibleFlex { get; set; }
        public bool VisibleWebServer { get; set; }
        public bool VisibleToggleWebServerOn { get; set; }
        public bool VisibleToggleWebServerOff { get; set; }
    }
}
