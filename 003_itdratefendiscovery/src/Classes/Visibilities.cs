/*
 * Holds one fixed table in memory that maps a device model string to the actions offered for it.
 * Each entry sets only the flags that are on, so any flag an entry does not name keeps the default
 * value of its type. Nothing here searches the table or changes it. All reads and any matching of
 * a device's model against ID happen in other code.
 */
using System.Collections.Generic;

namespace it.dratefen.discovery.Classes
{
    /// <summary>
    /// Static holder for the table. It has no constructor logic and no methods, so it carries no
    /// state beyond the one field, which is set up when the type is first used.
    /// </summary>
    public static class Visibilities
    {
        /// <summary>
        /// Public, static and not readonly, so any code can add entries, remove them or replace the
        /// whole list at run time, and every reader sees the change. Every entry sets
        /// VisibleWebServer, and every entry except Z-TWS11 sets VisibleIP. No entry sets both
        /// VisibleToggleWebServerOn and VisibleToggleWebServerOff. The entries with [IEC], [OPCUA]
        /// or [PFN] in the ID set the On flag, and the [WEB] entries set the Off flag. The [PFN]
        /// entries leave VisibleFW unset, while their [WEB] counterparts set it.
        /// </summary>
        public static List<ButtonVisibility> List = new List<ButtonVisibility>
            {
                new ButtonVisibility
                {
                    // IDs are kept exactly as written, including hyphens, the slash in the
                    // R203/R204 entries and bracketed suffixes such as [WEB]. Any key compared
                    // against them must have the same characters. Near-identical IDs are separate
                    // entries with their own flags. For example, R-8AI-8DIDO leaves VisibleFlex
                    // unset while R-8AI-8DIDO-2 sets it, and both R-4RTD-8DIDO-2-P and
                    // R-4RTD-8DIDO-P-2 are listed.
                    ID = "MSC-D",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "ZE-2AI",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "ZE-2AI-P",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "ZE-2AI-E",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "ZE-4DI-2AI-2DO",
                    VisibleIP = true,
                    VisibleWebServer = true
                },               
                new ButtonVisibility
                {
                    ID = "ZE-4DI-2AI-2DO-P",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "ZE-4DI-2AI-2DO-E",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "ZE-SG3",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "ZE-SG3-E",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "Z-PASS1",
                    VisibleIP = true,
                    VisibleWebServer = true,
                },
                new ButtonVisibility
                {
                    ID = "Z-PASS1-RT",
                    VisibleIP = true,
                    VisibleWebServer = true,
                },
                new ButtonVisibility
                {
                    ID = "Z-PASS2",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "Z-PASS2-S",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "Z-PASS2-RT-4G",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "Z-PASS2-RT-4G-S",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "Z-TWS4",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "Z-TWS4-RT-S",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-PASS",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-PASS-S",
                    VisibleIP = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-2AI-6DIDO",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-2AI-6DIDO-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-2AI-6DIDO-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-4AO-8DIDO",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-4AO-8DIDO-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-4AO-8DIDO-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4AO-8DIDO-P-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4AO-8DIDO-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4AO-8DIDO-E-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-8AI-8DIDO",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-8AI-8DIDO-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-8AI-8DIDO-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-8AI-8DIDO-P-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-8AI-8DIDO-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-8AI-8DIDO-E-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4RTD-8DIDO",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4RTD-8DIDO-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4RTD-8DIDO-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4RTD-8DIDO-2-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4RTD-8DIDO-P-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4RTD-8DIDO-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4RTD-8DIDO-2-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-4RTD-8DIDO-E-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-16DI-8DO",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-16DI-8DO-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-16DI-8DO-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-32DIDO",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-32DIDO-1",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true,
                },
                new ButtonVisibility
                {
                    ID = "R-32DIDO-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-32DIDO-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-32DIDO-P-1",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-32DIDO-2-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-32DIDO-P-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-32DIDO-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-32DIDO-E-1",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-32DIDO-2-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-32DIDO-E-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-SG",
                    VisibleIP = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-SG3",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-SG3-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-SG3-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },
                new ButtonVisibility
                {
                    ID = "R-GWR",
                    VisibleIP = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-H",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-L",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-2-H",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },


                new ButtonVisibility
                {
                    ID = "R203-2-L",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-H-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-L-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-2-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-2-H-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-2-L-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-H-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-L-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-2-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-2-H-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },


                new ButtonVisibility
                {
                    ID = "R203-2-L-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-U",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-H-U",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-1-L-U",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-2-U",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203-2-H-U",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },


                new ButtonVisibility
                {
                    ID = "R203-2-L-U",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203/R204-2",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203/R204-2-HW-D",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203/R204-2-L",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203/R204-2-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203/R204-2-L-P",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203/R204-2-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203/R204-2-L-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203/R204-2-U",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R203/R204-2-L-U",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-0",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-2ETH",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-WIFI",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-MBUS",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-C",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-2ETH-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-2ETH-C",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-I-[IEC]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-I-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-U-[OPCUA]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                 new ButtonVisibility
                {
                    ID = "Z-KEY-U-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-2ETH-I-[IEC]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-2ETH-I-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-2E-I-[IEC]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-2E-I-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-2ETH-U-[OPCUA]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                 new ButtonVisibility
                {
                    ID = "Z-KEY-2ETH-U-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-2E-U-[OPCUA]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                 new ButtonVisibility
                {
                    ID = "Z-KEY-2E-U-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                 new ButtonVisibility
                {
                    ID = "Z-KEY-2E-P-[PFN]",
                    VisibleIP = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                 new ButtonVisibility
                {
                    ID = "Z-KEY-2E-P-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                  new ButtonVisibility
                {
                    ID = "Z-KEY-P-[PFN]",
                    VisibleIP = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                new ButtonVisibility
                {
                    ID = "Z-KEY-P-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                new ButtonVisibility
                {
                    ID = "R-KEY-LT",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-KEY-MBUS",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-KEY-LT-E",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-KEY-LT-C",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "R-KEY-LT-I-[IEC]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                new ButtonVisibility
                {
                    ID = "R-KEY-LT-I-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                new ButtonVisibility
                {
                    ID = "R-KEY-LT-U-[OPCUA]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                new ButtonVisibility
                {
                    ID = "R-KEY-LT-U-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                new ButtonVisibility
                {
                    ID = "R-KEY-P-[PFN]",
                    VisibleIP = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOn = true
                },

                new ButtonVisibility
                {
                    ID = "R-KEY-P-[WEB]",
                    VisibleIP = true,
                    VisibleFW = true,
                    VisibleFlex = true,
                    VisibleWebServer = true,
                    VisibleToggleWebServerOff = true
                },

                new ButtonVisibility
                {
                    ID = "S6001-RTU",
                    VisibleIP = true,
                    VisibleWebServer = true,
                },

                new ButtonVisibility
                {
                    ID = "SMART-DISPLAY",
                    VisibleIP = true,
                    VisibleWebServer = true,
                },

                new ButtonVisibility
                {
                    ID = "VPN-BOX",
                    VisibleIP = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "VPN-BOX-2",
                    VisibleIP = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-TWS11",
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-MINIRTU",
                    VisibleIP = true,
                    VisibleWebServer = true
                },

                new ButtonVisibility
                {
                    ID = "Z-LTE2",
                    VisibleIP = true,
                    VisibleWebServer = true
                },

            };

    }
 
       
    
}
