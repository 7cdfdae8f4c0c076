/*
 * Wraps three native reader libraries through P/Invoke: FECOM for serial ports, FEUSB for USB
 * devices and FEISC for reader and transponder commands, together with the numeric codes and names
 * they use. Initialize or InitializeUSB must run first. Each one creates a reader handle with
 * FEISC_NewReader, opens a serial port or USB device, and attaches that handle to the reader
 * through the "PortHnd" parameter; every later command goes through iReaderHnd. Tag methods build
 * request bytes in buffers allocated by New_Init and publish results in public fields such as
 * UIDNr, BlockDataHex and InfoReader. GetUID therefore has to fill UIDNr before the UID-based
 * block methods run. Most commands pass their return code to GetErrorText, which stores it in
 * LastErrorID and raises GetReaderText, and ReaderUnload closes whatever handles are open. Methods
 * share these buffers and R_Result, so calls on one instance must not overlap.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

public class RFIDSelretec
{

    #region //Defines

    public const int WM_USER = 0x400; //aus Winuser.h !
    /// <summary>
    /// Custom window message numbers are offsets from WM_USER (0x400): WM_USER_CTS is 0x405,
    /// WM_USER_RTS 0x406, WM_USER_DEVICE_DISCONNECT 0x407 and WM_USER_DEVICE_CONNECT 0x408. Numbers
    /// below WM_USER are reserved for system messages, so private messages have to start at or
    /// above it.
    /// </summary>
    public const int WM_USER_CTS = WM_USER + 5;
    public const int WM_USER_RTS = WM_USER + 6;
    public const int WM_USER_DEVICE_DISCONNECT = WM_USER + 7;
    public const int WM_USER_DEVICE_CONNECT = WM_USER + 8;

    /// <summary>
    /// USB library result codes are negative and lie between -1100 and -1172. GetErrorText has no
    /// case in this range and returns its default text for them. GetSelretecErrorTextUSB asks the
    /// USB library itself for a description instead.
    /// </summary>
    public const int FEUSB_ERR_EMPTY_DEVICELIST         = -1100;
    public const int FEUSB_ERR_EMPTY_SCANLIST           = -1101;
    public const int FEUSB_ERR_POINTER_IS_NULL          = -1102;
    public const int FEUSB_ERR_NO_MORE_MEM              = -1103;
    public const int FEUSB_ERR_SET_CONFIGURATION        = -1104;
    public const int FEUSB_ERR_KERNEL                   = -1105;
    public const int FEUSB_ERR_UNSUPPORTED_OPTION       = -1106;
    public const int FEUSB_ERR_UNSUPPORTED_FUNCTION     = -1107;
    public const int FEUSB_ERR_NO_SELRETEC_DEVICE           = -1110;
    public const int FEUSB_ERR_SEARCH_MISMATCH          = -1111;
    public const int FEUSB_ERR_NO_DEVICE_FOUND          = -1112;
    public const int FEUSB_ERR_DEVICE_IS_SCANNED        = -1113;
    public const int FEUSB_ERR_SCANLIST_OVERFLOW        = -1114;
    public const int FEUSB_ERR_UNKNOWN_HND              = -1120;
    public const int FEUSB_ERR_HND_IS_NULL              = -1121;
    public const int FEUSB_ERR_HND_IS_NEGATIVE          = -1122;
    public const int FEUSB_ERR_NO_HND_FOUND             = -1123;
    public const int FEUSB_ERR_TIMEOUT                  = -1130;
    public const int FEUSB_ERR_NO_SENDDATA              = -1131;
    public const int FEUSB_ERR_UNKNOWN_INTERFACE        = -1132;
    public const int FEUSB_ERR_UNKNOWN_DIRECTION        = -1133;
    public const int FEUSB_ERR_RECBUF_TOO_SMALL         = -1134;
    public const int FEUSB_ERR_SENDDATA_LEN             = -1135;
    public const int FEUSB_ERR_UNKNOWN_DESCRIPTOR_TYPE  = -1136;
    public const int FEUSB_ERR_DEVICE_NOT_PRESENT       = -1137;
    public const int FEUSB_ERR_TRANSMIT_PROCESS         = -1138;
    public const int FEUSB_ERR_DEVICE_NOT_SCANNED       = -1140;
    public const int FEUSB_ERR_DEVHND_NOT_IN_SCANLIST   = -1141;
    public const int FEUSB_ERR_DRIVERLIST               = -1142;
    public const int FEUSB_ERR_UNKNOWN_PARAMETER        = -1150;
    public const int FEUSB_ERR_PARAMETER_OUT_OF_RANGE   = -1151;
    public const int FEUSB_ERR_ODD_PARAMETERSTRING      = -1152;
    public const int FEUSB_ERR_INDEX_OUT_OF_RANGE       = -1153;
    public const int FEUSB_ERR_UNKNOWN_SCANOPTION       = -1154;
    public const int FEUSB_ERR_UNKNOWN_ERRORCODE        = -1155;
    public const int FEUSB_ERR_DEV_DESC_LENGTH          = -1160;
    public const int FEUSB_ERR_CFG_DESC_LENGTH          = -1161;
    public const int FEUSB_ERR_INTF_DESC_LENGTH         = -1162;
    public const int FEUSB_ERR_ENDP_DESC_LENGTH         = -1163;
    public const int FEUSB_ERR_HID_DESC_LENGTH          = -1164;
    public const int FEUSB_ERR_STRG_DESC_LENGTH         = -1165;
    public const int FEUSB_ERR_READ_DEV_DESCRIPTOR      = -1166;
    public const int FEUSB_ERR_READ_CFG_DESCRIPTOR      = -1167;
    public const int FEUSB_ERR_READ_STRG_DESCRIPTOR     = -1168;
    public const int FEUSB_ERR_MAX_INTERFACES           = -1170;
    public const int FEUSB_ERR_MAX_ENDPOINTS            = -1171;
    public const int FEUSB_ERR_MAX_STRINGS              = -1172;

    /// <summary>
    /// Positive function identifiers of the USB library, 1100 to 1142. They have the same magnitude
    /// as the USB error codes but the opposite sign, so a number only has meaning together with the
    /// call it belongs to.
    /// </summary>
    public const int FEUSB_GET_DLL_VERSION              = 1100;
    public const int FEUSB_GET_DRV_VERSION              = 1101;
    public const int FEUSB_GET_ERROR_TEXT               = 1102;
    public const int FEUSB_GET_LAST_ERROR               = 1103;
    public const int FEUSB_SCAN_                        = 1110;
    public const int FEUSB_SCAN_AND_OPEN_               = 1111;
    public const int FEUSB_GET_SCAN_LIST_PARA           = 1112;
    public const int FEUSB_GET_SCAN_LIST_SIZE           = 1113;
    public const int FEUSB_CLEAR_SCAN_LIST              = 1114;
    public const int FEUSB_ADD_EVENT_HANDLER            = 1120;
    public const int FEUSB_DEL_EVENT_HANDLER            = 1121;
    public const int FEUSB_OPEN_DEVICE                  = 1130;
    public const int FEUSB_CLOSE_DEVICE                 = 1131;
    public const int FEUSB_IS_DEVICE_PRESENT            = 1132;
    public const int FEUSB_GET_DEVICE_LIST              = 1133;
    public const int FEUSB_GET_DEVICE_PARA              = 1134;
    public const int FEUSB_SET_DEVICE_PARA              = 1135;
    public const int FEUSB_GET_DEVICE_HND               = 1136;
    public const int FEUSB_TRANSCEIVE_                  = 1140;
    public const int FEUSB_TRANSMIT_                    = 1141;
    public const int FEUSB_RECEIVE_                     = 1142;

    /// <summary>
    /// Small selector values grouped by purpose. The groups reuse 1, 2 and 3: FEUSB_THREAD_ID,
    /// FEUSB_DEV_CONNECT_EVENT and FEUSB_SCAN_FIRST are all 1. A value therefore only means
    /// something next to the parameter it is passed for.
    /// </summary>
    public const int FEUSB_THREAD_ID                    = 0x00000001;
    public const int FEUSB_WND_HWND                     = 0x00000002;
    public const int FEUSB_CALLBACK                     = 0x00000003;

    public const int FEUSB_DEV_CONNECT_EVENT            = 0x00000001;
    public const int FEUSB_DEV_DISCONNECT_EVENT         = 0x00000002;

    /// <summary>
    /// FEUSB_SCAN_ALL (0x0F) covers the low bits used by FIRST, NEXT and NEW. SEARCH and PACK are
    /// single bits far above that range and never overlap a scan value, so FEUSB_SCAN_FIRST |
    /// FEUSB_SCAN_SEARCH is 0x00010001. InitializeUSB passes FEUSB_SCAN_FIRST on its own.
    /// </summary>
    public const int FEUSB_SCAN_FIRST                   = 0x00000001;
    public const int FEUSB_SCAN_NEXT                    = 0x00000002;
    public const int FEUSB_SCAN_NEW                     = 0x00000003;
    public const int FEUSB_SCAN_ALL                     = 0x0000000F;
    public const int FEUSB_SCAN_SEARCH                  = 0x00010000;
    public const int FEUSB_SCAN_PACK                    = 0x00020000;

    /// <summary>
    /// Search criteria are distinct bits (1, 2 and 4), so several can be combined by OR; FAMILY
    /// together with PRODUCT gives 3.
    /// </summary>
    public const int FEUSB_SEARCH_FAMILY                = 0x00000001;
    public const int FEUSB_SEARCH_PRODUCT               = 0x00000002;
    public const int FEUSB_SEARCH_DEVICEID              = 0x00000004;

    public const int FEUSB_DIR_IN                       = 0x00000001;
    public const int FEUSB_DIR_OUT                      = 0x00000002;

    public const string FEUSB_INTERFACE_LORNEBEX_RCI        = "LORNEBEX-RCI";
    public const string FEUSB_INTERFACE_LORNEBEX_RCI_V2     = "LORNEBEX-RCI2";



    //FECOM_ERR_xx                                           
    //-----------------------------------------------------------
    public const int FECOM_ERR_NEWPORT_FAILURE        = -1000;  //Fehler beim Erzeugen eines neuen Port-Objekts
    /// <summary>
    /// Serial library codes occupy -1000 to -1070. Every code declared in this block has a matching
    /// case in GetErrorText, and most of those cases return the German description also written in
    /// these comments.
    /// </summary>
    public const int FECOM_ERR_EMPTY_LIST             = -1001;  //Port-Handleliste ist leer
    public const int FECOM_ERR_POINTER_IS_NULL        = -1002;  //ein Zeiger ist Null, also ungültig
    public const int FECOM_ERR_NO_MEMORY              = -1003;  //Speichermangel
    public const int FECOM_ERR_UNSUPPORTED_HARDWARE   = -1004;  //nicht unterstützte Hardware
    public const int FECOM_ERR_PORT_NOT_FOUND         = -1005;  //Rückgabe FECOM_DetectPort, Port nicht vorhanden
    public const int FECOM_ERR_UNSUPPORTED            = -1006;  //nicht unterstützte Funktion oder Option
    //Fehler beim Öffnen des COM-Ports
    public const int FECOM_ERR_NO_PORT       = -1010;
    //Timeout beim Öffnen des COM-Ports
    public const int FECOM_ERR_NO_CONNECT    = -1011;
    //Fehlerhafter Parameter cPortNr in FECOM_OpenPort
    public const int FECOM_ERR_LINK_ID       = -1012;
    //Der Port ist bereits geöffnet
    public const int FECOM_ERR_PORT_IS_OPEN  = -1013;
    //Unbekannter Port-Handle
    public const int FECOM_ERR_UNKNOWN_HND   = -1020;
    //Der übergebene Port-Handle ist null
    public const int FECOM_ERR_HND_IS_NULL   = -1021;
    //Der übergebene Port-Handle ist negativ
    public const int FECOM_ERR_HND_IS_NEGATIVE = -1022;
    //Der übergebene Port-Handle ist unbekannt
    public const int FECOM_ERR_NO_HND_FOUND = -1023;
    //Timeout beim Lesen vom Port
    public const int FECOM_ERR_TIMEOUT = -1030;
    //Kein Sendeprotokoll übergeben
    public const int FECOM_ERR_NO_SENDPROTOCOL = -1031;
    //Fehler im Empfangsprozess
    public const int FECOM_ERR_RECEIVE_PROCESS = -1032;
    //Fehler beim Initialisieren des Ports
    public const int FECOM_ERR_INIT_COMM_PROCESS = -1033;
    //Fehler beim Löschen des Empfangspuffers
    public const int FECOM_ERR_FLUSH_INPUT_BUFFER = -1034;
    //Fehler beim Löschen des Sendepuffers
    public const int FECOM_ERR_FLUSH_OUTPUT_BUFFER = -1035;
    //Fehler beim Ändern eines Port-Parameters
    public const int FECOM_ERR_CHANGE_PORT_PARA = -1036;
    //Fehler im Sendeprozess
    public const int FECOM_ERR_TRANSMIT_PROCESS = -1037;
    //Checksummen- und/oder Paritätsfehler
    public const int FECOM_ERR_RECEIVE_NOISE_DATA = -1038;
    /// <summary>
    /// Unlike its neighbours, this code has no German description. For -1039, GetErrorText returns
    /// the constant's own name, "FECOM_ERR_READ_PORT_PARA".
    /// </summary>
    public const int FECOM_ERR_READ_PORT_PARA = -1039;
    //Übergabeparameter ist nicht bekannt
    public const int FECOM_ERR_UNKNOWN_PARAMETER = -1050;
    //Übergabeparameter zu groß oder zu klein
    public const int FECOM_ERR_PARAMETER_OUT_OF_RANGE = -1051;
    //Ungerader Parameterstring übergeben
    public const int FECOM_ERR_ODD_PARAMETERSTRING = -1052;
    //COM-Port-Nummer außerhalb des gültigen Wertebereichs
    public const int FECOM_ERR_PORTNR_OUT_OF_RANGE = -1053;
    //unbekannter Fehlercode
    public const int FECOM_ERR_UNKNOWN_ERRORCODE = -1054;

    public const int FECOM_ERR_OVL_RECBUF                = -1070;  //Überlauf im Empfangspuffer

    /// <summary>
    /// Function identifiers of the serial library, 1000 to 1032. They parallel the USB identifiers
    /// in the 1100 range, just as the serial error codes parallel the USB ones.
    /// </summary>
    public const int FECOM_GET_DLL_VERSION              = 1000;
    public const int FECOM_GET_ERROR_TEXT               = 1001;
    public const int FECOM_GET_LAST_ERROR               = 1002;
    public const int FECOM_DETECT_PORT                  = 1003;
    public const int FECOM_ADD_EVENT_HANDLER            = 1010;
    public const int FECOM_DEL_EVENT_HANDLER            = 1011;
    public const int FECOM_OPEN_PORT                    = 1020;
    public const int FECOM_CLOSE_PORT                   = 1021;
    public const int FECOM_GET_PORT_LIST                = 1022;
    public const int FECOM_GET_PORT_PARA                = 1023;
    public const int FECOM_SET_PORT_PARA                = 1024;
    public const int FECOM_DO_PORT_CMD                  = 1025;
    public const int FECOM_GET_PORT_HND                 = 1026;
    public const int FECOM__TRANSCEIVE                    = 1030;
    public const int FECOM__TRANSMIT                      = 1031;
    public const int FECOM__RECEIVE                       = 1032;

    //Define
    public const int FECOM_THREAD_ID = 0x00000001;
    /// <summary>
    /// Serial event selectors offer the same thread, window and callback choices as the USB group,
    /// plus FECOM_EVENT with the value 4.
    /// </summary>
    public const int FECOM_WND_HWND = 0x00000002;
    public const int FECOM_CALLBACK = 0x00000003;
    public const int FECOM_EVENT = 0x00000004;

    /// <summary>
    /// Line-state events are numbered 1 to 5. The port-closed and reopen events jump to 0x14 (20)
    /// and 0x15 (21), so they are kept apart from the line changes.
    /// </summary>
    public const int FECOM_CTS_EVENT = 0x00000001;
    public const int FECOM_DCD_EVENT = 0x00000002;
    public const int FECOM_DSR_EVENT = 0x00000003;
    public const int FECOM_RTS_EVENT = 0x00000004;
    public const int FECOM_DTR_EVENT = 0x00000005;
    public const int FECOM_PORT_CLOSED_EVENT = 0x00000014;
    public const int FECOM_PORT_REOPEN_EVENT = 0x00000015;



    //FEISC_COMMAND_xx
    //-----------------------------------------------------------
    private const int FEISC_DESTROY                       = 0x18;
    /// <summary>
    /// Reader command bytes. The same hex values appear in the names of the FEISC_0xNN_* imports,
    /// for example 0x18 and FEISC_0x18_Destroy. FEISC_START_FLASH_LOADER and
    /// FEISC_START_FLASH_LOADER_EX both hold 0x55, matching the two 0x55 imports. Within this
    /// class, FEISC_ISO_COMMAND (0xB0) is the constant copied into a request, as the first byte of
    /// Key_Array in SetKeyMifare.
    /// </summary>
    private const int FEISC_HALT                          = 0x1A;
    private const int FEISC_RESET_QUIET_BIT       = 0x1B;
    private const int FEISC_EAS_REQUEST               = 0x1C;
    private const int FEISC_MAX_DATA_EXCHANGE     = 0x1F;
    private const int FEISC_READ_BUFFER             = 0x21;
    private const int FEISC_ADV_READ_BUFFER       = 0x22; //advanced version
    private const int FEISC_READ_BUFFER_INFO      = 0x31;
    private const int FEISC_CLEAR_BUFFER               = 0x32;
    private const int FEISC_INIT_BUFFER                = 0x33;
    private const int FEISC_FORCE_NOTIFY_TRIGGER  = 0x34;
    private const int FEISC_SOFTWARE_TRIGGER          = 0x35;
    private const int FEISC_GET_BAUDRATE               = 0x52;
    private const int FEISC_START_FLASH_LOADER    = 0x55;
    private const int FEISC_START_FLASH_LOADER_EX = 0x55;
    private const int FEISC_CPU_RESET                  = 0x63;
    private const int FEISC_SYSTEM_RESET              = 0x64;
    private const int FEISC_SOFT_VERSION              = 0x65;
    private const int FEISC_READER_INFO               = 0x66;
    private const int FEISC_CHANNEL_ANALYZE       = 0x68;
    private const int FEISC_RF_RESET                  = 0x69;
    private const int FEISC_RF_ON_OFF                  = 0x6A;
    private const int FEISC_CENTRALIZED_RF_SYNC   = 0x6B;
    private const int FEISC_SET_NOISE_LEVEL       = 0x6C;
    private const int FEISC_GET_NOISE_LEVEL       = 0x6D;
    private const int FEISC_READER_DIAGNOSE       = 0x6E;
    private const int FEISC_ANTENNA_TUNING            = 0x6F;
    private const int FEISC_SET_OUTPUT                 = 0x71;
    private const int FEISC_SET_OUTPUT_EX         = 0x72;
    private const int FEISC_GET_INPUT                  = 0x74;
    private const int FEISC_ADJ_ANTENNA               = 0x75;
    private const int FEISC_CHECK_ANTENNAS        = 0x76;
    private const int FEISC_GET_COUNTER               = 0x77;
    private const int FEISC_SET_COUNTER               = 0x78;
    private const int FEISC_WRITE_DISPLAY             = 0x7A;
    private const int FEISC_READ_CONF_BLOCK       = 0x80;
    private const int FEISC_WRITE_CONF_BLOCK      = 0x81;
    private const int FEISC_SAVE_CONF_BLOCK       = 0x82;
    private const int FEISC_RESET_CONF_BLOCK      = 0x83;
    private const int FEISC_SET_CONF_MEM_LOC      = 0x84;
    private const int FEISC_SET_SYSTEM_TIMER      = 0x85;
    private const int FEISC_GET_SYSTEM_TIMER      = 0x86;
    private const int FEISC_SET_SYSTEM_DATE       = 0x87;
    private const int FEISC_GET_SYSTEM_DATE       = 0x88;
    private const int FEISC_READ_CONFIGURATION    = 0x8A;
    private const int FEISC_WRITE_CONFIGURATION   = 0x8B;
    private const int FEISC_RESET_CONFIGURATION   = 0x8C;
    private const int FEISC_PIGGYBACK_COMMAND    = 0x9F;
    private const int FEISC_READER_LOGIN              = 0xA0;
    private const int FEISC_WRITE_MIFARE_KEYS     = 0xA2;
    private const int FEISC_WRITE_DES_AES_KEYS     = 0xA3;
    private const int FEISC_WRITE_READER_AUTHENT_KEY   = 0xAD;
    private const int FEISC_READER_AUTHENT    = 0xAE;
    private const int FEISC_CRYPTO_COMMAND     = 0xAF;
    private const int FEISC_ISO_COMMAND              = 0xB0; //cmd B0 in array
    private const int FEISC_ISO_CUST_PROP_CMD    = 0xB1;
    private const int FEISC_ISO_SP14443_COMMAND   = 0xB2;
    private const int FEISC_EPC_COMMAND           = 0xB3;
    private const int FEISC_EPC_UHF_COMMAND       = 0xB4;
    private const int FEISC_C1G2_TRANSPARENT_CMD    = 0xBB;
    private const int FEISC_COMMAND_QUEUE     = 0xBC;
    private const int FEISC_ISO14443A_TRANSPARENT_CMD = 0xBD;//low level
    private const int FEISC_ISO14443B_TRANSPARENT_CMD = 0xBE;//low level
    private const int FEISC_ISO15693_TRANSPARENT_CMD  = 0xBF;//low level
    private const int FEISC_SAM_COMMAND = 0xC0;              //SAM
    private const int FEISC_DESFIRE_COMMAND = 0xC1;          //desfire
    private const int FEISC_MIFARE_PLUS_COMMAND = 0xC2;      //mifare plus
    private const int FEISC_DESFIRE_COMMAND_EX = 0xC3;       //desfire advanced

    //FEISC_ERR_xx                                           
    //-----------------------------------------------------------
    //Fehler beim Erzeugen eines neuen Leser-Objekts
    private const int FEISC_ERR_NEWREADER_FAILURE = -4000; 
    //Leere Leser-Liste
    private const int FEISC_ERR_EMPTY_LIST = -4001;        
    //Zeiger auf Übergabeparameter ist NULL
    private const int FEISC_ERR_POINTER_IS_NULL = -4002;   
    //Kein Systemspeicher mehr
    private const int FEISC_ERR_NO_MORE_MEM = -4003;       
    //unbekannter COM-Port
    private const int FEISC_ERR_UNKNOWN_COMM_PORT = -4004; 
    //nicht unterstützte Funktion
    private const int FEISC_ERR_UNSUPPORTED_FUNCTION = -4005;
    //keine USB-Unterstützung (z.B. unter NT4)
    private const int FEISC_ERR_NO_USB_SUPPORT = -4006;
    //alte FECOM.DLL detektiert
    private const int FEISC_ERR_OLD_FECOM = -4007;
    //Kein Datenwert vorhanden
    private const int FEISC_ERR_NO_VALUE = -4010;

    //Reader-Handle ist unkekannt
    private const int FEISC_ERR_UNKNOWN_HND = -4020; 
    //Der übergebene Leser-Handlle ist null
    private const int FEISC_ERR_HND_IS_NULL = -4021; 
    //Der übergebene Leser-Handle ist negativ
    private const int FEISC_ERR_HND_IS_NEGATIVE = -4022;
    //Reader-Handle in Reader-Handleliste
    private const int FEISC_ERR_NO_HND_FOUND = -4023;   
    //Der übergebene Port-Handle ist negativ
    private const int FEISC_ERR_PORTHND_IS_NEGATIVE = -4024;
    //das erste Byte (MSB) im Port-Handle ist ungültig
    private const int FEISC_ERR_HND_UNVALID = -4025; 

    //Protokoll-Längenfehler
    private const int FEISC_ERR_PROTLEN = -4030; 
    //Protokoll-Checksummenfehler
    private const int FEISC_ERR_CHECKSUM = -4031; 
    //Busy-Timeout
    private const int FEISC_ERR_BUSY_TIMEOUT = -4032;
    //unbekannteter Reader-Status
    private const int FEISC_ERR_UNKNOWN_STATUS = -4033; 
    //kein/falsches Empfangsprotokoll im Ringpuffer
    private const int FEISC_ERR_NO_RECPROTOCOL = -4034;
    //falsches Kommandobyte im Empfangsprotokoll
    private const int FEISC_ERR_CMD_BYTE = -4035;  
    //Protokolllänge zu klein oder zu groß für angeforderte Anzahl von Daten
    private const int FEISC_ERR_TRANSCEIVE = -4036;
    //erhaltene Busadresse ungleich Busadresse des Lesers
    private const int FEISC_ERR_REC_BUS_ADR = -4037;
    //Reader abgeschaltet
    private const int FEISC_ERR_READER_POWER_DOWN = -4038;
    //Unbekannter Übergabeparameter
    private const int FEISC_ERR_UNKNOWN_PARAMETER = -4050;
    //Übergabeparameter außerhalb des gültigen Wertebereichs
    private const int FEISC_ERR_PARAMETER_OUT_OF_RANGE = -4051;
    //Ungerader Parameterstring übergeben
    private const int FEISC_ERR_ODD_PARAMETERSTRING = -4052;
    //Unbekannter Fehlercode
    private const int FEISC_ERR_UNKNOWN_ERRORCODE = -4053;
    //Unbekannte EPC-Option
    private const int FEISC_ERR_UNSUPPORTED_OPTION = -4054;
    //Unbekannter EPC-Tagtype
    private const int FEISC_ERR_UNKNOWN_EPC_TYPE = -4055;
    //Parameter verriegelt
    private const int FEISC_ERR_PARAMETER_LOCKED = -4056;

    //Kein Plugin vorhanden
    private const int FEISC_ERR_NO_PLUGIN = -4060;
    //Plugin existiert bereits
    private const int FEISC_ERR_PLUGIN_PRESENT = -4061;
    //Plugin-ID unbekannt
    private const int FEISC_ERR_UNKNOWN_PLUGIN_ID = -4062;
    //Fehler beim Aufbau des Protokollstrings in Plugin::BuildData()
    private const int FEISC_ERR_PI_BUILD_DATA = -4063;
    //Fehler beim Aufbau des Protokolls in FEISC_PI_BUILD_PROT
    private const int FEISC_ERR_PI_BUILD_FRAME = -4064;
    //Fehler beim Aufsplitten des Protokolls in FEISC_PI_SPLIT_PROT
    private const int FEISC_ERR_PI_SPLIT_FRAME = -4065;
    //Fehler beim Aufsplitten des Protokolls in Plugin::SplitData()
    private const int FEISC_ERR_PI_SPLIT_DATA = -4066;
    //Fehler beim Abfragen eines Plugin-Parameters
    private const int FEISC_ERR_PI_GET = -4067;
    //Fehler beim Laden eines Plugins
    private const int FEISC_ERR_PI_LOAD = -4068;
    //Fehler beim Freigeben eines Plugins
    private const int FEISC_ERR_PI_RELEASE = -4069;
    //Überlauf von Puffern ist aufgetreten
    private const int FEISC_ERR_BUFFER_OVERFLOW = -4070;
    //Task-Funktion hat alle Schleifenzähler versucht und ist immer noch mit der Verarbeitung des Tasks beschäftigt
    private const int FEISC_ERR_TASK_STILL_RUNNING = -4080;
    //Die Bearbeitung des Tasks konnte nicht gestartet werden
    private const int FEISC_ERR_TASK_NOT_STARTED = -4081;
    //Timeout während Warten auf Antwort bei Festverbindung
    private const int FEISC_ERR_TASK_TIMEOUT = -4082;
    //Initialisierung der Socketverbindung zum LR Netzwerk gescheitert
    private const int FEISC_ERR_TASK_SOCKET_INIT = -4083;
    //Task wurde ignoriert weil der Kanal gesperrt ist
    private const int FEISC_ERR_TASK_BUSY = -4084;
    //Fehler bei der Beendigung eines Threads
    private const int FEISC_ERR_THREAD_CANCEL_ERROR = -4085;
    //Crypt-DLL 'FECRYPT.DLL' wurde nicht gefunden
    private const int FEISC_ERR_CRYPT_LOAD_LIBRARY = -4090;
    //Initialisierung der Crypto-Lib gescheitert
    private const int FEISC_ERR_CRYPT_INIT = -4091;
    //Authentifikation gescheitert
    private const int FEISC_ERR_CRYPT_AUTHENT_PROCESS = -4092;
    //Verschlüsselung gescheitert
    private const int FEISC_ERR_CRYPT_ENCYPHER = -4093;
    //Entschlüsselung gescheitert
    private const int FEISC_ERR_CRYPT_DECYPHER = -4094;           
  

    //Define
    private const int FEISC_THREAD_ID    = 0x00000001;
    /// <summary>
    /// Event selectors for the reader library. Beside the four kinds shared with the serial
    /// library, it adds FEISC_CALLBACK_2 and FEISC_CALLBACK_4, whose values are 5 and 6 rather than
    /// 2 and 4.
    /// </summary>
    private const int FEISC_WND_HWND     = 0x00000002;
    private const int FEISC_CALLBACK     = 0x00000003;
    private const int FEISC_EVENT        = 0x00000004;
    private const int FEISC_CALLBACK_2   = 0x00000005;
    private const int FEISC_CALLBACK_4   = 0x00000006;

    /// <summary>
    /// Reader event kinds, numbered 1 to 4 independently of the selectors above.
    /// </summary>
    private const int FEISC_PRT_EVENT = 0x00000001;
    private const int FEISC_SNDPRT_EVENT = 0x00000002;
    private const int FEISC_RECPRT_EVENT = 0x00000003;
    private const int FEISC_SCANNER_EVENT = 0x00000004;


    //IDs fuer Callbackfunktionen von Tasks
    private const int FEISC_TASKCB_1 = 1;
    /// <summary>
    /// Task callback ids run from 1 to 3, with a separate id of 10 for the variant named NET.
    /// </summary>
    private const int FEISC_TASKCB_2 = 2;
    private const int FEISC_TASKCB_3 = 3;
    private const int FEISC_TASKCB_NET_1= 10;


    //Task-IDs
    private const int FEISC_TASKID_FIRST_NEW_TAG = 1;
    /// <summary>
    /// Task ids 1 to 7. The field comments in FEISC_TASK_INIT refer to FEISC_TASKID_MAX_EVENT and
    /// FEISC_TASKID_PEOPLE_COUNTER_EVENT by name.
    /// </summary>
    private const int FEISC_TASKID_EVERY_NEW_TAG = 2;
    private const int FEISC_TASKID_NOTIFICATION = 3;
    private const int FEISC_TASKID_SAM_COMMAND = 4;
    private const int FEISC_TASKID_COMMAND_QUEUE = 5;
    private const int FEISC_TASKID_MAX_EVENT = 6;
    private const int FEISC_TASKID_PEOPLE_COUNTER_EVENT = 7;

    //Channeltypes fuer Task "NEW_TCP"
    private const int FEISC_TASK_CHANNEL_TYPE_AS_OPEN = 1; //der bereits mit swOpenChannel() geöffnete Kanal oder der des Basisleser wird fuer den Task verwendet
    private const int FEISC_TASK_CHANNEL_TYPE_NEW_TCP = 5;// der Task erstellt einen neuen TCP-Kanal auf Port 10001

    //Defines für die TAG Protokolltypen
    private const int FEDM_ISC_TMP_0xB1_REQ_IDS_EXT_CAL_DATA = 164;
    /// <summary>
    /// The value 164 declared just above serves as a configuration block address.
    /// SetConfig_RFPower, GetConfig_RFPower, WriteUHF_RFInterface and ReadUHF_RFInterface all pass
    /// it to the 0x80 and 0x81 calls. The constants that follow are size limits named per memory
    /// area, from 1024 to 8192, and the three table ids are 1 to 3.
    /// </summary>
    public const int FEDM_ISC_MAX_EEDATA_MEM = 1024;
    public const int FEDM_ISC_MAX_RAMDATA_MEM = 1024;
    public const int FEDM_ISC_MAX_TMPDATA_MEM = 4096;
    public const int FEDM_ISC_MAX_RFC_EEDATA_MEM = 1024;
    public const int FEDM_ISC_MAX_RFC_RAMDATA_MEM = 1024;
    public const int FEDM_ISC_MAX_ACC_EEDATA_MEM = 8192;
    public const int FEDM_ISC_MAX_ACC_RAMDATA_MEM = 8192;
    public const int FEDM_ISC_BRM_TABLE = 1;
    public const int FEDM_ISC_ISO_TABLE = 2;
    public const int FEDM_ISC_CAD_TABLE = 3;
    /// <summary>
    /// Data ids are grouped by their top byte (0x08, 0x04, 0x02 and 0x01), with a running number in
    /// the low bits. For example, FEDM_ISC_DATA_SNR is 0x08000002 and FEDM_ISC_DATA_RxDB is
    /// 0x04000001.
    /// </summary>
    public const int FEDM_ISC_DATA_TRTYPE = 0x08000001;
    public const int FEDM_ISC_DATA_SNR = 0x08000002;
    public const int FEDM_ISC_DATA_SNR_LEN = 0x08000003;
    public const int FEDM_ISC_DATA_EPC = 0x08000004;
    public const int FEDM_ISC_DATA_EPC_HEADER = 0x08000005;
    public const int FEDM_ISC_DATA_EPC_DOMAIN = 0x08000006;
    public const int FEDM_ISC_DATA_EPC_OBJECT = 0x08000007;
    public const int FEDM_ISC_DATA_EPC_SNR = 0x08000008;
    public const int FEDM_ISC_DATA_EPC_TYPE = 0x0800000A;
    public const int FEDM_ISC_DATA_AFI = 0x0800000B;
    public const int FEDM_ISC_DATA_DSFID = 0x0800000C;
    public const int FEDM_ISC_DATA_MEM_SIZE = 0x0800000D;
    public const int FEDM_ISC_DATA_IC_REF = 0x0800000E;
    public const int FEDM_ISC_DATA_TRINFO = 0x0800000F;
    public const int FEDM_ISC_DATA_OPTINFO = 0x08000010;
    public const int FEDM_ISC_DATA_FSCI = 0x08000011;
    public const int FEDM_ISC_DATA_FWI = 0x08000012;
    public const int FEDM_ISC_DATA_DSI= 0x08000013;
    public const int FEDM_ISC_DATA_DRI = 0x08000014;
    public const int FEDM_ISC_DATA_NAD = 0x08000015;
    public const int FEDM_ISC_DATA_CID = 0x08000016;
    public const int FEDM_ISC_DATA_PROTOINFO = 0x08000017;
    public const int FEDM_ISC_DATA_EPC_CL1_GEN2_PC = 0x08000018; 
    public const int FEDM_ISC_DATA_RxDB = 0x04000001;
    public const int FEDM_ISC_DATA_TxDB = 0x04000002;
    public const int FEDM_ISC_DATA_SEC_STATUS = 0x04000003;
    public const int FEDM_ISC_DATA_BLOCK_SIZE = 0x04000004;
    public const int FEDM_ISC_DATA_RxCB = 0x02000001;
    public const int FEDM_ISC_DATA_TxCB = 0x02000002;
    public const int FEDM_ISC_DATA_TIMER = 0x01000001;
    public const int FEDM_ISC_DATA_DB_ADR = 0x01000002;
    public const int FEDM_ISC_DATA_DBN = 0x01000003;
    public const int FEDM_ISC_DATA_ANT_NR = 0x01000004;
    public const int FEDM_ISC_DATA_DATE = 0x01000005;
    public const int FEDM_ISC_DATA_INPUT = 0x01000006;
    public const int FEDM_ISC_DATA_STATE = 0x01000007;
    /// <summary>
    /// These flags start at 0x80000001, which is above int.MaxValue (0x7FFFFFFF), so they are
    /// declared uint. Storing one in an int needs an unchecked cast. FEDM_ISC_DATA_ALL (0xFFFF0000)
    /// likewise only fits a uint.
    /// </summary>
    public const uint FEDM_ISC_DATA_IS_BLOCK_SIZE_SET = 0x80000001;
    public const uint FEDM_ISC_DATA_IS_SELECTED = 0x80000002;
    public const uint FEDM_ISC_DATA_IS_SNR = 0x80000003;
    public const uint FEDM_ISC_DATA_IS_EPC = 0x80000004;
    public const uint FEDM_ISC_DATA_IS_AFI = 0x80000005;
    public const uint FEDM_ISC_DATA_IS_DSFID = 0x80000006;
    public const uint FEDM_ISC_DATA_IS_TRINFO = 0x80000007;
    public const uint FEDM_ISC_DATA_IS_SYSINFO = 0x80000008;
    public const uint FEDM_ISC_DATA_IS_DB = 0x80000009;
    public const uint FEDM_ISC_DATA_IS_TIMER = 0x8000000A;
    public const uint FEDM_ISC_DATA_IS_ANT_NR = 0x8000000B;
    public const uint FEDM_ISC_DATA_IS_DATE = 0x8000000C;
    public const uint FEDM_ISC_DATA_IS_ISO14443_4_INFO = 0x8000000D;
    public const uint FEDM_ISC_DATA_IS_INPUT = 0x8000000E;
    public const uint FEDM_ISC_DATA_ALL = 0xFFFF0000;
    /// <summary>
    /// These ids continue the 0x08 and 0x04 groups after the flag block. FEDM_ISC_DATA_CHIP_ID is
    /// 0x08000020, so 0x0800001A to 0x0800001F are not assigned here.
    /// </summary>
    public const int FEDM_ISC_DATA_MEM_SIZE_LEN = 0x08000019;
    public const int FEDM_ISC_DATA_CHIP_ID = 0x08000020;
    public const int FEDM_ISC_DATA_VALUE = 0x04000005;
    /// <summary>
    /// The bank variants add bit 0x1000 to the block-data ids: RxDB_EPC_BANK is 0x04001001, next to
    /// RxDB at 0x04000001.
    /// </summary>
    public const int FEDM_ISC_DATA_RxDB_EPC_BANK = 0x04001001;
    public const int FEDM_ISC_DATA_TxDB_EPC_BANK = 0x04001002;
    public const int FEDM_ISC_DATA_RxDB_TID_BANK = 0x04001003;
    public const int FEDM_ISC_DATA_TxDB_TID_BANK = 0x04001004;
    public const int FEDM_ISC_DATA_RxDB_RES_BANK = 0x04001005;
    public const int FEDM_ISC_DATA_TxDB_RES_BANK = 0x04001006;
    /// <summary>
    /// Single-bit flags from 0x01 to 0x20, so they can be ORed into one mask; POWER_AVG together
    /// with HISTORY_TX gives 0x09.
    /// </summary>
    public const int FEDM_ISC_DATA_POWER_AVG = 0x00000001;
    public const int FEDM_ISC_DATA_POWER_PEAK = 0x00000002;
    public const int FEDM_ISC_DATA_HISTORY_ALLOC = 0x00000004;
    public const int FEDM_ISC_DATA_HISTORY_TX = 0x00000008;
    public const int FEDM_ISC_DATA_HISTORY_RX = 0x00000010;
    public const int FEDM_ISC_DATA_MISC = 0x00000020;
    /// <summary>
    /// ISO mode values are bits, and some pairs share one. FEDM_ISC_ISO_MODE_SEC and
    /// FEDM_ISC_ISO_MODE_WR_NE are both 0x08, and CINF and EXT_ADR are both 0x20, so the bit alone
    /// does not tell which meaning applies. ADR combined with MORE gives 0x81.
    /// </summary>
    public const int FEDM_ISC_ISO_MODE_NONADR = 0x00;
    public const int FEDM_ISC_ISO_MODE_ADR = 0x01;
    public const int FEDM_ISC_ISO_MODE_SEL = 0x02;
    public const int FEDM_ISC_ISO_MODE_SEC = 0x08;
    public const int FEDM_ISC_ISO_MODE_WR_NE = 0x08;
    public const int FEDM_ISC_ISO_MODE_UID_LF = 0x10;
    public const int FEDM_ISC_ISO_MODE_CINF = 0x20;
    public const int FEDM_ISC_ISO_MODE_EXT_ADR = 0x20;
    public const int FEDM_ISC_ISO_MODE_MORE = 0x80;
    public const int FEDM_ISC_ISO_BANK_RESERVED = 0;
    public const int FEDM_ISC_ISO_BANK_EPC_MEMORY = 1;
    public const int FEDM_ISC_ISO_BANK_TID_MEMORY = 2;
    public const int FEDM_ISC_ISO_BANK_USER_MEMORY = 3;
    public const int FEDM_ISC_ISO_MFR_PHILIPS = 4;
    public const int FEDM_ISC_ISO_MFR_TI = 7;
    public const int FEDM_ISC_ISO_MFR_NXP = 4;
    /// <summary>
    /// Reader type codes are the decimal numbers that GetReaderInfo reads from the fifth byte of
    /// the 0x66 reply and passes to GetReaderTyp. They are not in ascending order; MAX50_XX is 100
    /// while CPR20_XX is 110.
    /// </summary>
    public const int FEDM_RW_TYPE_RW40_XX = 20;
    public const int FEDM_ISC_TYPE_ISCM01 = 30;
    public const int FEDM_ISC_TYPE_ISCM02 = 31;
    public const int FEDM_ISC_TYPE_ISCM02_M8 = 33;
    public const int FEDM_ISC_TYPE_ISCLR100 = 40;
    public const int FEDM_ISC_TYPE_ISCLR200 = 41;
    public const int FEDM_ISC_TYPE_ISCLR2000 = 42;
    public const int FEDM_ISC_TYPE_ISCLR2500_B = 43;
    public const int FEDM_ISC_TYPE_ISCLR2500_A = 44;
    public const int FEDM_ISC_TYPE_ISCLR1002 = 45;
    public const int FEDM_ISC_TYPE_ISCPRH101 = 60;
    public const int FEDM_ISC_TYPE_ISCPRH101_U = 61;
    public const int FEDM_ISC_TYPE_ISCPRHD102 = 62;
    public const int FEDM_ISC_TYPE_ISCPRH102 = 63;
    public const int FEDM_ISC_TYPE_ISCPRH100_U = 71;
    public const int FEDM_ISC_TYPE_ISCPRH100 = 72;
    public const int FEDM_ISC_TYPE_ISCMR100_U = 73;
    public const int FEDM_ISC_TYPE_ISCMR100 = 74;
    /// <summary>
    /// FEDM_ISC_TYPE_ISCPR100 shares 74 with FEDM_ISC_TYPE_ISCMR100. A switch cannot hold both, and
    /// GetReaderTyp lists only ISCMR100, so code 74 is named with FEDM_ISC_NAME_ISCMR100.
    /// </summary>
    public const int FEDM_ISC_TYPE_ISCPR100 = 74;
    public const int FEDM_ISC_TYPE_ISCMR200 = 75;
    public const int FEDM_ISC_TYPE_ISCMR101 = 76;
    public const int FEDM_ISC_TYPE_ISCMR102 = 77;
    public const int FEDM_ISC_TYPE_ISCMR101_U = 78;
    public const int FEDM_ISC_TYPE_CPRM02 = 80;
    public const int FEDM_ISC_TYPE_CPR02 = 81;
    public const int FEDM_ISC_TYPE_CPR40_XX_U = 82;
    public const int FEDM_ISC_TYPE_CPR40_XX = 83;
    public const int FEDM_ISC_TYPE_CPR50_XX = 84;
    public const int FEDM_ISC_TYPE_CPR44_XX = 85;
    public const int FEDM_ISC_TYPE_CPR30_XX = 86;
    public const int FEDM_ISC_TYPE_CPR52_XX = 87;
    public const int FEDM_ISC_TYPE_CPR04_U = 88;
    public const int FEDM_ISC_TYPE_CPR46_XX = 89;
    public const int FEDM_ISC_TYPE_CPR20_XX = 110;
    public const int FEDM_ISC_TYPE_MAX50_XX = 100;
    public const int FEDM_ISC_TYPE_MAX_STANDARD = 102;
    public const int FEDM_ISC_TYPE_MAX_COMFORT = 103;
    /// <summary>
    /// Codes 50 and 51 are the ones whose name constants contain "MU02" and "MU95", which
    /// GetReaderInfo treats as UHF.
    /// </summary>
    public const int FEDM_ISC_TYPE_ISCMU02 = 50;
    public const int FEDM_ISC_TYPE_ISCMU95 = 51; //Chip ISC.MU08 (ID08),ISC.MU95(ID812),ISC.MU09(812ACTIV)
    public const int FEDM_ISC_TYPE_ISCMRU102 = 54;
    public const int FEDM_ISC_TYPE_ISCMRU200 = 55;
    public const int FEDM_ISC_TYPE_ISCLRU1000 = 92;
    public const int FEDM_ISC_TYPE_ISCLRU2000 = 93;
    public const int FEDM_ISC_TYPE_ISCLRU3000 = 94;
    public const int FEDM_ISC_TYPE_MLC_COM = 120;
    public const int FEDM_ISC_TYPE_MLC_EMPS = 121;
    /// <summary>
    /// Display names returned by GetReaderTyp for the codes above. Several names, such as the ANT
    /// and LRM entries, have no case in GetReaderTyp and are never returned by it.
    /// </summary>
    public const string FEDM_ISC_NAME_ANT_DAT = "ID ANT.DAT";
    public const string FEDM_ISC_NAME_ANT_UMUX = "ID ANT.UMUX";
    public const string FEDM_ISC_NAME_ANT_GPC = "ID ANT.GPC";
    public const string FEDM_ISC_NAME_ISCM01 = "ID ISC.M01";
    public const string FEDM_ISC_NAME_ISCM02 = "ID ISC.M02";
    public const string FEDM_ISC_NAME_ISCMU95 = "ID ISC.MU95"; //Chip ISC.MU08 (ID08),ISC.MU95(ID812),ISC.MU09(812ACTIV)
    public const string FEDM_ISC_NAME_ISCM02_M8 = "ID ISC.M02.M8";
    public const string FEDM_ISC_NAME_ISCLR100 = "ID ISC.LR100";
    public const string FEDM_ISC_NAME_ISCLR200 = "ID ISC.LR200";
    public const string FEDM_ISC_NAME_ISCLR2000 = "ID ISC.LR2000";
    public const string FEDM_ISC_NAME_ISCLRM2000 = "ID ISC.LRM2000";
    public const string FEDM_ISC_NAME_ISCPRHD102_X = "ID ISCUM02/PRHD102";
    public const string FEDM_ISC_NAME_ISCLR2500_A = "ID ISC.LR2500-A";
    public const string FEDM_ISC_NAME_ISCLR2500_B = "ID ISC.LR2500-B";
    public const string FEDM_ISC_NAME_ISCLR1002 = "ID ISC.LR1002";
    public const string FEDM_ISC_NAME_ISCPRH101 = "ID ISC.PRH101";
    public const string FEDM_ISC_NAME_ISCPRH101_U = "ID ISC.PRH101-U";
    public const string FEDM_ISC_NAME_ISCPRH102 = "ID ISC.PRH102";
    public const string FEDM_ISC_NAME_ISCPRHD102 = "ID ISC.PRHD102";
    public const string FEDM_ISC_NAME_ISCPRH100_U = "ID ISC.PRH100-U";
    public const string FEDM_ISC_NAME_ISCPRH100 = "ID ISC.PRH100";
    public const string FEDM_ISC_NAME_ISCMR100_U = "ID ISC.MR100-U";
    public const string FEDM_ISC_NAME_ISCMR100 = "ID ISC.MR100";
    public const string FEDM_ISC_NAME_ISCPR100 = "ID ISC.PR100";
    public const string FEDM_ISC_NAME_ISCMR200 = "ID ISC.MR200";
    public const string FEDM_ISC_NAME_ISCMR101 = "ID ISC.MR101";
    public const string FEDM_ISC_NAME_ISCMR101_U = "ID ISC.MR101-U";
    public const string FEDM_ISC_NAME_ISCMR102 = "ID ISC.MR102";
    public const string FEDM_ISC_NAME_ISCMR10X = "LORNEBEX i-scan HF Mid-Range Type 1";
    public const string FEDM_ISC_NAME_CPRM02 = "ID CPR.M02";
    public const string FEDM_ISC_NAME_CPR02 = "ID CPR.02";
    public const string FEDM_ISC_NAME_CPR04_U = "ID CPR.04-USB";
    public const string FEDM_ISC_NAME_CPR20_XX = "ID CPR20.xx";
    public const string FEDM_ISC_NAME_CPR40_XX_U = "ID CPR40.xx-U";
    public const string FEDM_ISC_NAME_CPR40_XX = "ID CPR40.xx";
    public const string FEDM_ISC_NAME_CPR50_XX = "ID CPR50.xx";
    public const string FEDM_ISC_NAME_CPR30_XX = "ID CPR30.xx";
    public const string FEDM_ISC_NAME_CPR52_XX = "ID CPR52.xx";
    public const string FEDM_ISC_NAME_CPR44_XX = "ID CPR44.xx";
    public const string FEDM_ISC_NAME_CPR46_XX = "ID CPR46.xx";
    public const string FEDM_ISC_NAME_MAX50_XX = "ID MAX50.xx";
    public const string FEDM_ISC_NAME_MAX_STANDARD = "LORNEBEX myAXXESS standard";
    public const string FEDM_ISC_NAME_MAX_COMFORT = "LORNEBEX myAXXESS comfort";
    public const string FEDM_ISC_NAME_ISCMU02 = "ID ISC.MU02";
    public const string FEDM_ISC_NAME_ISCMRU102 = "ID ISC.MRU102";
    public const string FEDM_ISC_NAME_ISCMRU200 = "ID ISC.MRU200";
    public const string FEDM_ISC_NAME_ISCLRU1000 = "ID ISC.LRU1000";
    public const string FEDM_ISC_NAME_ISCLRMU1000 = "ID ISC.LRMU1000";
    public const string FEDM_ISC_NAME_ISCLRU2000 = "ID ISC.LRU2000";
    public const string FEDM_ISC_NAME_ISCLRMU2000 = "ID ISC.LRMU2000";
    public const string FEDM_ISC_NAME_ISCLRU3000 = "ID ISC.LRU3000";
    public const string FEDM_ISC_NAME_ISCLRU3500 = "ID ISC.LRU3500";
    public const string FEDM_ISC_NAME_MLC_COM = "ID MLC.COM";
    public const string FEDM_ISC_NAME_MLC_EMPS = "ID MLC.EMPS";
    /// <summary>
    /// Transponder type codes that GetTransponderTyp compares against. The codes run from 0 to 17,
    /// then 100, then 128 to 137.
    /// </summary>
    public const int FEDM_ISC_TR_TYPE_ICODE1 = 0;
    public const int FEDM_ISC_TR_TYPE_TAGIT = 1;
    public const int FEDM_ISC_TR_TYPE_ISO15693 = 3;
    public const int FEDM_ISC_TR_TYPE_ISO14443A = 4;
    public const int FEDM_ISC_TR_TYPE_ISO14443B = 5;
    public const int FEDM_ISC_TR_TYPE_EPC = 6;
    public const int FEDM_ISC_TR_TYPE_ICODE_UID = 7;
    public const int FEDM_ISC_TR_TYPE_JEWEL = 8;
    public const int FEDM_ISC_TR_TYPE_ISO18000_3M3 = 9;
    public const int FEDM_ISC_TR_TYPE_STM_SR176 = 10;
    public const int FEDM_ISC_TR_TYPE_STM_SRIxx = 11;
    public const int FEDM_ISC_TR_TYPE_MCRFxxx = 12;
    public const int FEDM_ISC_TR_TYPE_KEYBOARD = 14;
    public const int FEDM_ISC_TR_TYPE_INNOVATRON = 16;
    public const int FEDM_ISC_TR_TYPE_ASK_CTx = 17;
    /// <summary>
    /// FEDM_ISC_TR_TYPE_0x64 is 100, and its name text equals the ISO 15693 one. GetTransponderTyp
    /// therefore gives the ISO 15693 name for both 3 and 100.
    /// </summary>
    public const int FEDM_ISC_TR_TYPE_0x64 = 100;
    public const int FEDM_ISC_TR_TYPE_ISO18000_6_A = 128;
    public const int FEDM_ISC_TR_TYPE_ISO18000_6_B = 129;
    public const int FEDM_ISC_TR_TYPE_EM4222 = 131;
    public const int FEDM_ISC_TR_TYPE_EPC_CLASS1_GEN2 = 132;
    public const int FEDM_ISC_TR_TYPE_EPC_CLASS0 = 136;
    public const int FEDM_ISC_TR_TYPE_EPC_CLASS1_GEN1 = 137;
    public const string FEDM_ISC_TR_NAME_ICODE1 = "NXP I-Code1";
    public const string FEDM_ISC_TR_NAME_TAGIT = "Texas Instruments Tag-it HF";
    public const string FEDM_ISC_TR_NAME_ISO15693 = "ISO 15693";
    public const string FEDM_ISC_TR_NAME_ISO14443A = "ISO 14443-A";
    public const string FEDM_ISC_TR_NAME_ISO14443B = "ISO 14443-B";
    public const string FEDM_ISC_TR_NAME_EPC = "I-CODE EPC";
    public const string FEDM_ISC_TR_NAME_ICODE_UID = "I-CODE UID";
    public const string FEDM_ISC_TR_NAME_JEWEL = "Jewel";
    public const string FEDM_ISC_TR_NAME_ISO18000_3M3 = "ISO 18000-3M3";
    public const string FEDM_ISC_TR_NAME_STM_SR176 = "STMicroelectronics SR176";
    public const string FEDM_ISC_TR_NAME_STM_SRIxx = "STMicroelectronics SRIxx";
    public const string FEDM_ISC_TR_NAME_MCRFxxx = "Microchip MCRFxxx";
    public const string FEDM_ISC_TR_NAME_0x64 = "ISO 15693";
    public const string FEDM_ISC_TR_NAME_INNOVATRON = "Innovatron (ISO 14443B')";
    public const string FEDM_ISC_TR_NAME_ASK_CTx = "ASK CTx";
    public const string FEDM_ISC_TR_NAME_ISO18000_6_A = "ISO 18000-6-A";
    public const string FEDM_ISC_TR_NAME_ISO18000_6_B = "ISO 18000-6-B";
    public const string FEDM_ISC_TR_NAME_EM4222 = "EM4222";
    public const string FEDM_ISC_TR_NAME_EPC_CLASS0 = "EPC Class 0";
    public const string FEDM_ISC_TR_NAME_EPC_CLASS1_GEN1 = "EPC Class 1 Gen 1";
    public const string FEDM_ISC_TR_NAME_EPC_CLASS1_GEN2 = "EPC Class 1 Gen 2";
    /// <summary>
    /// EPC type numbers 0 to 3, each one lower than the digit in its constant's name.
    /// </summary>
    public const int FEDM_ISC_EPC_TYPE_1 = 0;
    public const int FEDM_ISC_EPC_TYPE_2 = 1;
    public const int FEDM_ISC_EPC_TYPE_3 = 2;
    public const int FEDM_ISC_EPC_TYPE_4 = 3;

    /// <summary>
    /// File names of the serial, USB and reader libraries. The DllImport attributes below spell the
    /// same names as literals.
    /// </summary>
    private const string dllName_com = "fecomce.dll";
    private const string dllName_usb = "feusbce.dll";
    private const string dllName_isc = "feiscce.dll";

    /// <summary>
    /// Named control characters. CrLf and NewLine hold the same two-character sequence "\r\n".
    /// </summary>
    public sealed class ControlChars
    {
        public const char Back = '\u0008';
        public const char Cr = '\r';
        public const string CrLf = "\r\n";
        public const char FormFeed = '\u000C';
        public const char Lf = '\n';
        public const string NewLine = "\r\n";
        public const char NullChar = '\0';
        public const char Quote = '"';
        public const char Tab = '\t';
        public const char VerticalTab = '\u000B';
    }

    /// <summary>
    /// EventTest is a struct that carries its own event field. Copying the struct copies the
    /// current delegate reference, so a handler added to a copy is not seen by the original.
    /// DoEvent on the original raises only the handlers added to it.
    /// </summary>
    public struct EventTest
    {
        //Define the type of event. 
        public delegate void SayHalloEventHandler();
        //Define the event itself

        public event SayHalloEventHandler SayHallo;

        //Create a method that causes the event to occur

        public void DoEvent()
        {
            // Invoking a delegate with no subscribers would throw NullReferenceException, so
            // SayHallo is called only when it is not null.
            if (SayHallo != null)

                SayHallo();
        }

    }
    /// <summary>
    /// Task settings, passed by reference to FEISC_StartAsyncTask, FEISC_0xBC_CmdQueue and
    /// FEISC_0xC0_SAMCmd. Each field carries its C declaration in the comment above it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FEISC_TASK_INIT
    {
        //void pAny;
        public byte[] pAny;

        //unsigned char ucBusAdr;
        public byte ucBusAdr;

        //unsigned int uiChannelType;
        public int uiChannelType;

        //signed int iConnectByHost;
        public int iConnectByHost;

        //char cIPAdr[16];
        public char[] cIPAdr;


        //signed int iPortNr;
        public int iPortNr;

        //unsigned int uiTimeout;
        public int uiTimeout;

        //unsigned int uiFlag;
        public int uiFlag;

        //Wird nur von der FEISC_TASKID_MAX_EVENT Routine verwendet !!!
        //Bei der FEISC_TASKID_PEOPLE_COUNTER_EVENT Routine wird hier ein 
        //Zeiger auf einen String übergeben der die Communikations-Protokollierung enthält
        //--------------------------------------------------------------
        //callback function callback1
        public class dummy1
        {
            private object cbFct1;
            private object cbFct2;
        }
        //Der ACK Mode wird bei Verwendung eines UDP-Kommunikationskanals benötigt
        public class dummy2
        {
            private int iNotifyWithAck;
        }
    }
    /// <summary>
    /// Two delegate types with the window-message signature (wParam, lParam). OnConnect in this
    /// class has the same shape.
    /// </summary>
    public delegate void DelgComInfo(IntPtr wParam, IntPtr lParam);
    public delegate void DelgOnMessage(IntPtr wParam, IntPtr lParam);
    [StructLayout(LayoutKind.Sequential)]
    public struct FECOM_EVENT_INIT
    {
        /// <summary>
        /// Event registration record passed by reference to FECOM_AddEventHandler and
        /// FECOM_DelEventHandler; the public m_Init field holds one instance of it.
        /// </summary>
        public int uiUse;
        public int uiMsg;
        public int uiFlag;
        public static DelgOnMessage Method;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FEISC_EVENT_INIT
    {
        /// <summary>
        /// Reader library counterpart, passed by reference to FEISC_AddEventHandler and
        /// FEISC_DelEventHandler. Its Method field is a delegate, and a delegate field in a
        /// marshalled struct is passed to native code as a function pointer.
        /// </summary>
        public int uiUse;
        public int uiMsg;
        public int uiFlag;
        public DelgOnMessage Method;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FEUSB_EVENT_INIT
    {
        /// <summary>
        /// The USB variant is passed by value to FEUSB_AddEventHandler and FEUSB_DelEventHandler,
        /// and its Method field is a plain int rather than a delegate.
        /// </summary>
        public int uiUse;
        public int uiMsg;
        public int uiFlag;
        public int Method;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct FEUSB_SCANSEARCH
    {
        /// <summary>
        /// Search record for FEUSB_ScanAndOpen. ByValTStr marshals each string as a fixed inline
        /// character buffer of 25, 25, 25 and 9 characters, truncating longer text, and
        /// CharSet.Auto chooses the character width. InitializeUSB passes a default instance, so
        /// iMask is 0 and no FEUSB_SEARCH_* bit is set.
        /// </summary>
        public Int16 iMask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string cFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string cProduct;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string cInterface;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string cDeviceID;
    }

    public struct FEUSB_SCANSEARCH1
    {
        /// <summary>
        /// Same fields as FEUSB_SCANSEARCH, but without marshalling attributes and with an int mask
        /// instead of Int16.
        /// </summary>
        public int iMask;
        public string cFamily;
        public string cProduct;
        public string cInterface;
        public string cDeviceID;
    }

    public struct FEUSB_SCANSEARCH_BYTE
    {
        /// <summary>
        /// Byte-array form of the search record, taken by reference by the FEUSB_Scan import.
        /// </summary>
        public Int16 iMask;
        public byte[] cFamily;
        public byte[] cProduct;
        public byte[] cInterface;
        public byte[] cDeviceID;
    }
    /// <summary>
    /// Handler signatures for the class's three public events.
    /// </summary>
    public delegate void GetBlockDataEventHandler(int BlockNr, string BlockData);
    public delegate void GetReaderTextEventHandler(string Info_Text);
    public delegate void IsReaderDownEventHandler(bool IsDown);
	

    #endregion

    #region API SELRETEC

    //------------------------ FEUSB--------------------
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_GetDLLVersion")]
    static extern void FEUSB_GetDLLVersion(string cVersion);
    /// <summary>
    /// FEUSB_GetErrorText writes its text into a caller-supplied byte buffer;
    /// GetSelretecErrorTextUSB supplies a new 256-byte one.
    /// </summary>
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_GetErrorText")]
    static extern int FEUSB_GetErrorText(int iError, Byte[] cErrorText);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_GetLastError")]
    static extern int FEUSB_GetLastError(int iDevHnd, int iErrorCode, string cErrorText);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_Scan")]
    static extern int FEUSB_Scan(int iScanOpt, ref FEUSB_SCANSEARCH_BYTE SearchOpt);
    /// <summary>
    /// InitializeUSB relies on this entry point alone to find and open a device. The code treats a
    /// result above zero as the opened device handle and keeps it in iPortHnd.
    /// </summary>
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_ScanAndOpen")]
    static extern int FEUSB_ScanAndOpen(int iScanOpt, ref FEUSB_SCANSEARCH pSearchOpt);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_GetScanListPara")]
    static extern int FEUSB_GetScanListPara(int iIndex, string cPara, Byte[] cValue);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_GetScanListSize")]
    static extern int FEUSB_GetScanListSize();
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_ClearScanList")]
    static extern void FEUSB_ClearScanList();
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_AddEventHandler")]
    static extern int FEUSB_AddEventHandler(int iPortHnd, FEUSB_EVENT_INIT pInit);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_DelEventHandler")]
    static extern int FEUSB_DelEventHandler(int iPortHnd, FEUSB_EVENT_INIT pInit);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_OpenDevice")]
    static extern int FEUSB_OpenDevice(long dwDeviceID);
    /// <summary>
    /// ReaderUnload calls this for a USB connection, passing the handle kept in iPortHnd.
    /// </summary>
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_CloseDevice")]
    static extern int FEUSB_CloseDevice(int iDevHnd);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_IsDevicePresent")]
    static extern int FEUSB_IsDevicePresent(int iDevHnd);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_GetDeviceList")]
    static extern int FEUSB_GetDeviceList(int iNext);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_GetDeviceHnd")]
    static extern int FEUSB_GetDeviceHnd(int dwDeviceID);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_GetDevicePara")]
    static extern int FEUSB_GetDevicePara(int iDeviceHnd, string cParaID, string cValue);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_SetDevicePara")]
    static extern int FEUSB_SetDevicePara(int iDeviceHnd, string cParaID, string cValue);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_Transceive")]
    static extern int FEUSB_Transceive(int iDevHnd, string cInterface, int iDir, string cSendData, int iSendLen,
                                       string cRecData, int iRecLen);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_Transmit")]
    static extern int FEUSB_Transmit(int iDevHnd, string cInterface, string cSendData, int iSendLen);
    [DllImport("feusbce.dll", EntryPoint = "FEUSB_Receive")]
    static extern int FEUSB_Receive(int iDevHnd, string cInterface, string cRecData, int iRecLen);

    //------------------------ FECOM--------------------
    //	SELRETEC_API const char* FECOM_GetDLLVersion(void);	// DLL-Version
    [DllImport("fecomce.dll", EntryPoint = "FECOM_GetDLLVersion")]
    static extern void FECOM_GetDLLVersion(Byte[] cVersion);
    /// <summary>
    /// FECOM_OpenPort takes the port text as a byte buffer. Initialize passes the zero-filled
    /// 256-byte buffer from GetASCIIByte, so the text ends with a null byte.
    /// </summary>
    [DllImport("fecomce.dll", EntryPoint = "FECOM_OpenPort")]
    static extern int FECOM_OpenPort(Byte[] cPortNr);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_ClosePort")]
    static extern int FECOM_ClosePort(int iPortHnd);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_SetPortPara")]
    static extern int FECOM_SetPortPara(int iPortHnd, Byte[] cPara, Byte[] cValue);
    /// <summary>
    /// Carries the modem-line commands such as "SetDTR" and "GetCTS" used by the line methods.
    /// Command and value are null-terminated byte buffers, and query replies come back in the value
    /// buffer.
    /// </summary>
    [DllImport("fecomce.dll", EntryPoint = "FECOM_DoPortCmd")]
    static extern int FECOM_DoPortCmd(int iPortHnd, Byte[] cCmd, Byte[] cValue);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_AddEventHandler")]
    static extern int FECOM_AddEventHandler(int iPortHnd, ref FECOM_EVENT_INIT pInit);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_GetErrorText")]
    static extern int FECOM_GetErrorText(int iErrorCode, ref string cErrorText);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_GetLastError")]
    static extern int FECOM_GetLastError(int iPortHnd, ref int iErrorCode, ref string cErrorText);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_DetectPort")]
    static extern int FECOM_DetectPort(int iPortNr);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_DelEventHandler")]
    static extern int FECOM_DelEventHandler(int iPortHnd, ref FECOM_EVENT_INIT pInit);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_GetPortList")]
    static extern int FECOM_GetPortList(int iNext);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_GetPortPara")]
    static extern int FECOM_GetPortPara(int iPortHnd, ref string cPara, ref string cValue);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_GetPortHnd")]
    static extern int FECOM_GetPortHnd(ref string cPortNr);
    /// <summary>
    /// A ref byte parameter passes the address of one managed byte. To hand over a whole buffer,
    /// the caller passes its first element, as in ref buf[0], and gives the length separately.
    /// </summary>
    [DllImport("fecomce.dll", EntryPoint = "FECOM_Transceive")]
    static extern int FECOM_Transceive(int iPortHnd, ref byte cSendProt, int iSendLen,
                                             ref byte cRecProt, int iRecLen);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_Transmit")]
    static extern int FECOM_Transmit(int iPortHnd, ref byte cSendProt, int iSendLen);
    [DllImport("fecomce.dll", EntryPoint = "FECOM_Receive")]
    static extern int FECOM_Receive(int iPortHnd, ref byte cRecProt, int iRecLen);


    //------------------------ FEISC--------------------
    //	SELRETEC_API int    FEISC_SetReaderPara   (int iReaderHnd,char *cPara,char *cValue);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_SetReaderPara")]
    static extern int FEISC_SetReaderPara(int iReaderHnd, Byte[] cPara, Byte[] cValue);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_GetDLLVersion")]
    static extern void FEISC_GetDLLVersion(Byte[] cVersion);
    /// <summary>
    /// The class calls this with 0 and attaches the port afterwards through FEISC_SetReaderPara,
    /// treating a result above zero as the reader handle.
    /// </summary>
    [DllImport("feiscce.dll", EntryPoint = "FEISC_NewReader")]
    static extern int FEISC_NewReader(int iPortHnd);
    /// <summary>
    /// GetReaderInfo passes its index argument as cMode and Read_Array as the reply buffer.
    /// </summary>
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x66_ReaderInfo")]
    static extern int FEISC_0x66_ReaderInfo(int iReaderHnd, byte cBusAdr, byte cMode, byte[] cVersion, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x65_SoftVersion")]
    static extern int FEISC_0x65_SoftVersion(int iReaderHnd, byte cBusAdr, byte[] cVersion, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_DeleteReader")]
    static extern int FEISC_DeleteReader(int iReaderHnd);
    /// <summary>
    /// Configuration blocks are read into, or written from, a caller buffer by block address. The
    /// class uses addresses 129 and 164 with the 14-byte Config_Array.
    /// </summary>
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x80_ReadConfBlock")]
    static extern int FEISC_0x80_ReadConfBlock(int iReaderHnd, byte cBusAdr, byte cConfAdr, byte[] cConfBlock, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x81_WriteConfBlock")]
    static extern int FEISC_0x81_WriteConfBlock(int iReaderHnd, byte cBusAdr, byte cConfAdr, byte[] cConfBlock, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x83_ResetConfBlock")]
    static extern int FEISC_0x83_ResetConfBlock(int iReaderHnd, byte cBusAdr, byte cConfAdr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x82_SaveConfBlock")]
    static extern int FEISC_0x82_SaveConfBlock(int iReaderHnd, byte cBusAdr, byte cConfAdr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x69_RFReset")]
    static extern int FEISC_0x69_RFReset(int iReaderHnd, byte cBusAdr);
    /// <summary>
    /// The main transponder command. Request bytes go in with their length, the response fills the
    /// reply buffer, and the library reports the response length through iRspLen. Every tag read,
    /// write, select and inventory method here goes through it; only SetKeyMifare uses 0xB2
    /// instead.
    /// </summary>
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xB0_ISOCmd")]
    static extern int FEISC_0xB0_ISOCmd(int iReaderHnd, byte cBusAdr, byte[] cReqData, int iReqLen,
                                         byte[] cRspData, ref int iRspLen, int iDataFormat);
    /// <summary>
    /// Same shape as the 0xB0 import; SetKeyMifare is the one method that calls it.
    /// </summary>
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xB2_ISOCmd")]
    static extern int FEISC_0xB2_ISOCmd(int iReaderHnd, byte cBusAdr, byte[] cReqData, int iReqLen,
                                         byte[] cRspData, ref int iRspLen, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_AddEventHandler")]
    static extern int FEISC_AddEventHandler(int iReaderHnd, ref FEISC_EVENT_INIT pInit);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_GetErrorText")]
    static extern int FEISC_GetErrorText(int iErrorCode, Byte[] cErrorText);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_GetStatusText")]
    static extern int FEISC_GetStatusText(byte ucStatus, ref char cStatusText);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_DelEventHandler")]
    static extern int FEISC_DelEventHandler(int iReaderHnd, ref FEISC_EVENT_INIT pInit);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_SetCbPtr_ProtStr")]
    static extern void FEISC_SetCbPtr_ProtStr(byte[] cbPtr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_GetReaderList")]
    static extern int FEISC_GetReaderList(int iNext);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_GetReaderPara")]
    static extern int FEISC_GetReaderPara(int iReaderHnd, ref char cPara, ref char cValue);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_InstallPlugIn")]
    static extern int FEISC_InstallPlugIn(int iReaderHnd, int iPlugInID, byte[] pPlugIn);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_RemovePlugIn")]
    static extern int FEISC_RemovePlugIn(int iReaderHnd, int iPlugInID);
    /// <summary>
    /// Async task calls take the FEISC_TASK_INIT record by reference, together with an input
    /// buffer.
    /// </summary>
    [DllImport("feiscce.dll", EntryPoint = "FEISC_StartAsyncTask")]
    static extern int FEISC_StartAsyncTask(int iReaderHnd,int iTaskID, ref FEISC_TASK_INIT pInit, byte[] pInput);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_CancelAsyncTask")]
    static extern int FEISC_CancelAsyncTask(int iReaderHnd);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_TriggerAsyncTask")]
    static extern int FEISC_TriggerAsyncTask(int iReaderHnd);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_BuildSendProtocol")]
    static extern int FEISC_BuildSendProtocol(int iReaderHnd, byte cBusAdr, byte cCmdByte, ref byte cSendData,
                                                 int iDataLen, ref byte cSendProt, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_BuildRecProtocol")]
    static extern int FEISC_BuildRecProtocol(int iReaderHnd, byte cBusAdr, byte cCmdByte, byte cStatus, ref byte cRecData,
                                              int iDataLen, ref byte cRecProt, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_SplitSendProtocol")]
    static extern int FEISC_SplitSendProtocol(int iReaderHnd, ref byte cSendProt, int iSendLen, ref byte cBusAdr,
                                             ref byte cCmdByte, ref byte cSendData, ref int iDataLen, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_SplitRecProtocol")]
    static extern int FEISC_SplitRecProtocol(int iReaderHnd, ref byte cRecProt, int iRecLen, ref byte cBusAdr,
                                             ref byte cCmdByte, ref byte cRecData, ref int iDataLen, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_Conv2StdProtocol")]
    static extern int FEISC_Conv2StdProtocol(ref byte cProt, int iLen);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_Conv2AdvProtocol")]
    static extern int FEISC_Conv2AdvProtocol(ref byte cProt, int iLen);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_GetLastSendProt")]
    static extern int FEISC_GetLastSendProt(int iReaderHnd, ref byte cSendProt, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_GetLastRecProt")]
    static extern int FEISC_GetLastRecProt(int iReaderHnd, ref byte cRecProt, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_GetLastState")]
    static extern int FEISC_GetLastState(int iReaderHnd, ref char cStateText);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_GetLastRecProtLen")]
    static extern int FEISC_GetLastRecProtLen(int iReaderHnd);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_GetLastError")]
    static extern int FEISC_GetLastError(int iReaderHnd, ref int iErrorCode, ref char cErrorText);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_SendTransparent")]
    static extern int FEISC_SendTransparent(int iReaderHnd, ref byte cSendProt, int iSendLen,
                                            ref byte cRecProt, int iMaxRecLen, int iCheckSum, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_Transmit")]
    static extern int FEISC_Transmit(int iReaderHnd, ref byte cSendProt, int iSendLen,
                                            int iCheckSum, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_Receive")]
    static extern int FEISC_Receive(int iReaderHnd, ref byte cRecProt, int iMaxRecLen, int iDataFormat);

    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x18_Destroy")]
    static extern int FEISC_0x18_Destroy(int iReaderHnd,
                                         byte cBusAdr,
                                         byte ucMode,
                                                ref byte ucEPC,
                                                ref byte ucPW);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x1A_Halt")]
    static extern int FEISC_0x1A_Halt(int iReaderHnd, byte cBusAdr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x1B_ResetQuietBit")]
    static extern int FEISC_0x1B_ResetQuietBit(int iReaderHnd, byte cBusAdr);

    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x1C_EASRequest")]
    static extern int FEISC_0x1C_EASRequest(int iReaderHnd, byte cBusAdr);

    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x21_ReadBuffer")]
    static extern int FEISC_0x21_ReadBuffer(int iReaderHnd,
                                            byte cBusAdr,
                                            byte cSets,
                                            ref byte cTrData,
                                            ref byte cRecSets,
                                            ref byte cRecDataSets,
                                            int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x22_ReadBuffer")]
    static extern int FEISC_0x22_ReadBuffer(int iReaderHnd,
                                            byte cBusAdr,
                                            int iSets,
                                            ref byte cTrData,
                                            ref int iRecSets,
                                            ref byte cRecDataSets,
                                            int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x31_ReadDataBufferInfo")]
    static extern int FEISC_0x31_ReadDataBufferInfo(int iReaderHnd,
                                                    byte cBusAdr,
                                                    ref byte cTabSize,
                                                    ref byte cTabStart,
                                                    ref byte cTabLen,
                                                    int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x32_ClearDataBuffer")]
    static extern int FEISC_0x32_ClearDataBuffer(int iReaderHnd, byte cBusAdr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x33_InitBuffer")]
    static extern int FEISC_0x33_InitBuffer(int iReaderHnd, byte cBusAdr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x34_ForceNotifyTrigger")]
    static extern int FEISC_0x34_ForceNotifyTrigger(int iReaderHnd, byte cBusAdr, byte cMode);

    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x52_GetBaud")]
    static extern int FEISC_0x52_GetBaud(int iReaderHnd, byte cBusAdr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x55_StartFlashLoader")]
    static extern int FEISC_0x55_StartFlashLoader(int iReaderHnd);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x55_StartFlashLoaderEx")]
    static extern int FEISC_0x55_StartFlashLoaderEx(int iReaderHnd, byte cBusAdr);
    /// <summary>
    /// Issued after configuration writes by WriteUHF_RFInterface and SetISOMode.
    /// </summary>
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x63_CPUReset")]
    static extern int FEISC_0x63_CPUReset(int iReaderHnd, byte cBusAdr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x64_SystemReset")]
    static extern int FEISC_0x64_SystemReset(int iReaderHnd, byte cBusAdr, byte cMode);

    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x68_ChannelAnalyze")]
    static extern int FEISC_0x68_ChannelAnalyze(int iReaderHnd,
                                                byte cBusAdr,
                                                byte cMode,
                                                byte cRes1,
                                                byte cRes2,
                                                byte cRes3,
                                                int iRes4,
                                                ref int nData);
    /// <summary>
    /// Reached through SetRF_ON_OFF, always with bus address 0xFF.
    /// </summary>
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x6A_RFOnOff")]
    static extern int FEISC_0x6A_RFOnOff(int iReaderHnd, byte cBusAdr, byte cRF);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x6B_InitNoiseThreshold")]
    static extern int FEISC_0x6B_InitNoiseThreshold(int iReaderHnd, byte cBusAdr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x6B_CentralizedRFSync")]
    static extern int FEISC_0x6B_CentralizedRFSync(int iReaderHnd, 
                                                    byte cBusAdr, 
                                                    byte cMode, 
                                                    byte cTxChannel, 
                                                    int iTxPeriod, 
                                                    byte cRes1, 
                                                    byte cRes2);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x6C_SetNoiseLevel")]
    static extern int FEISC_0x6C_SetNoiseLevel(int iReaderHnd, 
                                                byte cBusAdr, 
                                                ref byte cLevel, 
                                                int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x6D_GetNoiseLevel")]
    static extern int FEISC_0x6D_GetNoiseLevel(int iReaderHnd,
                                                byte cBusAdr,
                                                ref byte cLevel,
                                                int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x6E_RdDiag")]
    static extern int FEISC_0x6E_RdDiag(int iReaderHnd, byte cBusAdr, byte cMode, ref byte cData);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x6F_AntennaTuning")]
    static extern int FEISC_0x6F_AntennaTuning(int iReaderHnd, byte cBusAdr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x71_SetOutput")]
    static extern int FEISC_0x71_SetOutput(int iReaderHnd, byte cBusAdr, int iOS, int iOSF, int iOSTime, int iOutTime);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x72_SetOutput")]
    static extern int FEISC_0x72_SetOutput(int iReaderHnd, byte cBusAdr, byte cMode, byte cOutN, ref byte pRecords);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x74_ReadInput")]
    static extern int FEISC_0x74_ReadInput(int iReaderHnd, byte cBusAdr,ref byte cInput);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x75_AdjAntenna")]
    static extern int FEISC_0x75_AdjAntenna(int iReaderHnd, 
                                            byte cBusAdr, 
                                            ref byte cValue, 
                                            int iDataFormat); 

    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x84_SetCFGMemLoc")]
    static extern int FEISC_0x84_SetCFGMemLoc(int iReaderHnd, byte cBusAdr, byte cMemAdr);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x85_SetSysTimer")]
    static extern int FEISC_0x85_SetSysTimer(int iReaderHnd, byte cBusAdr, 
                                             ref byte cTime, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x86_GetSysTimer")]
    static extern int FEISC_0x86_GetSysTimer(int iReaderHnd, byte cBusAdr, 
                                             ref byte cTime, int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x87_SetSystemDate")]
    static extern int FEISC_0x87_SetSystemDate(int iReaderHnd, byte cBusAdr,
                               byte cCentury, byte cYear, byte cMonth, byte cDay,
                               byte cTimezone, byte cHour, byte cMinute,
                               int iMilliSecond);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0x88_GetSystemDate")]
    static extern int FEISC_0x88_GetSystemDate(int iReaderHnd, byte cBusAdr,
                              ref byte cCentury, ref byte cYear,
                              ref byte cMonth, ref byte cDay,
                              ref byte cTimezone, ref byte cHour,
                              ref byte cMinute,
                              ref int iMilliSecond);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xA0_RdLogin")]
    static extern int FEISC_0xA0_RdLogin(int iReaderHnd, 
                                         byte cBusAdr, 
                                            ref byte cRd_PW, 
                                            int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xA2_WriteMifareKeys")]
    static extern int FEISC_0xA2_WriteMifareKeys(int iReaderHnd,
                                                byte cBusAdr,
                                                byte c_Type,
                                                byte cAdr,
                                                ref byte cKey,
                                                int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xB1_ISOCust")]
    static extern int FEISC_0xB1_ISOCust(int iReaderHnd, byte cBusAdr, byte cMfr,
                               ref byte cReqData, int iReqLen,
                               ref byte cRspData, ref int iRspLen,
                               int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xB3_EPCCmd")]
    static extern int FEISC_0xB3_EPCCmd(int iReaderHnd, byte cBusAdr,
                  ref byte cReqData, int iReqLen,
                  ref byte cRspData, ref int iRspLen,
                  int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xB4_EPC_UHF_Cmd")]
    static extern int FEISC_0xB4_EPC_UHF_Cmd(int iReaderHnd, byte cBusAdr, byte cMfr,
                  ref byte cReqData, int iReqLen,
                  ref byte cRspData, ref int iRspLen,
                  int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xBC_CmdQueue")]
    static extern int FEISC_0xBC_CmdQueue(int iReaderHnd,
                                        int iMode,
                                        int iCmdNo,
                                        ref byte cCmdQueue,
                                        int iCmdQueueLen,
                                        ref FEISC_TASK_INIT pInit);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xBD_ISOTranspCmd")]
    static extern int FEISC_0xBD_ISOTranspCmd(int iReaderHnd, byte cBusAdr,
                  int iMode, int iRspLength, 
                  ref byte cReqData, int iReqLen, 
                  ref byte cRspData, ref int iRspLen, 
                  int iDataFormat);

    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xBE_ISOTranspCmd")]
    static extern int FEISC_0xBE_ISOTranspCmd(int iReaderHnd, byte cBusAdr,
                  int iMode, int iRspLength, 
                  ref byte cReqData, int iReqLen, 
                  ref byte cRspData, ref int iRspLen, 
                  int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xBF_ISOTranspCmd")]
    static extern int FEISC_0xBF_ISOTranspCmd(int iReaderHnd, byte cBusAdr,
                  int iMode, int iRspLength, 
                  ref byte cReqData, int iReqLen, 
                  ref byte cRspData, ref int iRspLen, 
                  int iDataFormat);
    [DllImport("feiscce.dll", EntryPoint = "FEISC_0xC0_SAMCmd")]
    static extern int FEISC_0xC0_SAMCmd(int iReaderHnd, int iSlot, ref byte cReqData, int iReqLen, ref FEISC_TASK_INIT pInit);
    #endregion

    /// <summary>
    /// Shared 256-byte reply buffer. The DLL version queries, GetSoftwareVersion and both
    /// reader-info methods write into it, so each call replaces what the previous one left.
    /// </summary>
    private byte[] Read_Array;
    private byte[] Write_Array;
    private byte[] Config_Array;
    private byte[] Info_Array;
    /// <summary>
    /// Holds the port text for FECOM_OpenPort. New_Init gives it 4 bytes, and Initialize replaces
    /// it with the 256-byte buffer from GetASCIIByte.
    /// </summary>
    private byte[] My_ComArray;
    /// <summary>
    /// Display lines filled by GetReaderInfo. Indices 0 to 3 receive text, and 4 and 5 stay empty
    /// strings after such a call because ClearStringArray runs first.
    /// </summary>
    public string[] InfoReader;
    private byte[] Error_Array;
    /// <summary>
    /// Two-byte inventory request sent by GetUID.
    /// </summary>
    private byte[] cReqData;
    /// <summary>
    /// Response buffer for the 0xB0 and 0xB2 calls. The block read methods and WriteMifare replace
    /// it with a fresh 512-byte array, the same size New_Init gives it.
    /// </summary>
    private byte[] cRspData;
    /// <summary>
    /// Request for ReadTagBlock: 2 command bytes, 8 UID bytes, block address and block count, 12
    /// bytes in all.
    /// </summary>
    private byte[] UID_Array;
    /// <summary>
    /// Request for ReadTagBlock24_UHF: 3 header bytes, 12 UID bytes, mode, option, block address
    /// and block count, 19 bytes in all.
    /// </summary>
    private byte[] UID_Array24;
    /// <summary>
    /// Reply buffer for the FECOM_DoPortCmd line queries; the modem-line getters decode all 17
    /// bytes.
    /// </summary>
    private byte[] Value_Array;
    /// <summary>
    /// SelectMifare request: 2 command bytes followed by 8 UID bytes.
    /// </summary>
    private byte[] SelMifare_Array;
    /// <summary>
    /// SetKeyMifare request: 4 header bytes followed by a 6-byte key.
    /// </summary>
    private byte[] Key_Array;
    /// <summary>
    /// ReadMifare request of 4 bytes: 2 command bytes, block address and block count.
    /// </summary>
    private byte[] ReadMi_Array;
    /// <summary>
    /// WriteMifare request. New_Init allocates 22 bytes, and each WriteMifare call allocates a new
    /// array sized for its block count.
    /// </summary>
    private byte[] WriteMi_Array;
    /// <summary>
    /// Reader handle from FEISC_NewReader. The code treats values above zero as valid and -1 as
    /// none; ReaderUnload deletes the reader and resets this to -1.
    /// </summary>
    private int iReaderHnd;
    /// <summary>
    /// Holds either the serial port handle or the USB device handle, depending on which initializer
    /// succeeded. IsCom and IsUSB tell ReaderUnload which close call applies to it.
    /// </summary>
    private int iPortHnd;
    private int ideviceID;
    /// <summary>
    /// Response length passed by reference to the ISO calls. Most methods set it to 0 or to
    /// cRspData.Length just before the call.
    /// </summary>
    private int iRspLen;
    private int iReqLen;
    /// <summary>
    /// Code of the most recent native call. Every method writes here, so each call overwrites the
    /// previous value.
    /// </summary>
    private int R_Result;
    /// <summary>
    /// Transponder type name, set by CheckTAGData while GetUID runs.
    /// </summary>
    public string TagTyp;
    public string COMVersion;
    public string ISCVersion;
    /// <summary>
    /// Set by CheckSelretecVersion from the freshly cleared Read_Array.
    /// </summary>
    public string ReaderInfo;
    /// <summary>
    /// Set by GetSoftwareVersion.
    /// </summary>
    public string SoftwareInfo;
    /// <summary>
    /// Last text sent to GetReaderText by GetErrorText or by the two library error-text methods, in
    /// the form "code/text".
    /// </summary>
    private string Info_Text;
    public FECOM_EVENT_INIT m_Init;
    /// <summary>
    /// Result of the last CheckReaderCTS; it is false while a check is in progress.
    /// </summary>
    public bool LastCTS;
    /// <summary>
    /// Key given as 12 hex characters for SetKeyMifare. Any other length sends six zero bytes, and
    /// a null key throws NullReferenceException there.
    /// </summary>
    public string MifareKey;
    /// <summary>
    /// Code passed to the last GetErrorText call, including 0 for success.
    /// </summary>
    public int LastErrorID;
    /// <summary>
    /// Byte 2 of configuration block 164. GetConfig_RFPower reads it and SetConfig_RFPower writes
    /// it; Convert.ToByte there accepts only 0 to 255.
    /// </summary>
    public int RFPower;
    /// <summary>
    /// Byte 13 of configuration block 129 as read by GetISOMode; it is -1 after a failed read.
    /// </summary>
    public int ISOMode;

    /// <summary>
    /// Data format code passed as iDataFormat to every FEISC call that takes one.
    /// </summary>
    private byte iDataType = 0;
    /// <summary>
    /// Bus address for reader commands. Several methods pass a literal 0xFF instead, so changing
    /// this field does not affect those calls.
    /// </summary>
    private byte cBusAdr = 0xFF;
    private byte cMode = 0;
    
    /// <summary>
    /// Serial settings sent as text by both serial initializers: 38400 baud, frame "8E1" and a 1000
    /// ms timeout.
    /// </summary>
    private string sBaud = "38400";
    private string sFrame = "8E1";
    private string sTimeout = "1000";

    /// <summary>
    /// UID of the last transponder found by GetUID, as hex text with two characters per byte. Its
    /// length decides which methods accept it: ReadTagBlock needs 16 characters, the UHF methods
    /// need 24, and SelectMifare pads shorter values with zeros.
    /// </summary>
    public string UIDNr = "";
    public string EPC_UHFNr = "";
    /// <summary>
    /// Outputs of the block reads: the hex text, and the same bytes decoded two hex digits at a
    /// time into characters.
    /// </summary>
    public string BlockDataHex = "";
    public string BlockDataAScII = "";

    /// <summary>
    /// GetReaderInfo sets IsUHF and IsHF from the reader's display name. IsActive is true after a
    /// successful Initialize or InitializeUSB and false after ReaderUnload.
    /// </summary>
    public bool IsUHF = false;
    public bool IsHF = false;
    public bool IsActive = false;
    public bool IsJalnenix = false;

    /// <summary>
    /// Record which transport the last successful initializer opened; ReaderUnload uses them to
    /// choose the close call.
    /// </summary>
    public bool IsUSB = false;
    public bool IsCom = false;


    /// <summary>
    /// Windows Forms timer that serves as the deadline for GetUID_Repeat, and its Tick handler only
    /// switches it off. Tick is delivered through the message loop, so it fires only while the
    /// owning thread pumps messages, as DoEvents does inside that loop.
    /// </summary>
    System.Windows.Forms.Timer RepeatTimer=new System.Windows.Forms.Timer();

    //--------------------------------------------------
    public RFIDSelretec()
    {
        // Allocates the shared buffers and hooks the timer; the other methods rely on both being
        // in place.
        New_Init();
    }
    ~RFIDSelretec()
    {
        // Releases native handles that are still held when the object is collected without an
        // explicit ReaderUnload.
        ReaderUnload();
    }

    //--------------------------------------------------
    public event GetReaderTextEventHandler GetReaderText;
    public event GetBlockDataEventHandler GetBlockData;
    /// <summary>
    /// NotCTS raises this with true when the CTS reply reports the line off or the query fails.
    /// </summary>
    public event IsReaderDownEventHandler IsReaderDown;
    
    //--------------------------------------------------
    public int RW_TimeInterval
    {
        // Interval of RepeatTimer in milliseconds, which is also the time budget of GetUID_Repeat.
        // A Windows Forms timer starts at 100 ms and rejects values below 1 with
        // ArgumentOutOfRangeException.
        get { return RepeatTimer.Interval; }
        set { RepeatTimer.Interval = value; }

    }
    //--------------------------------------------------
    private byte[] ASCIIToByteArray(string str)
    {
        // ASCIIEncoding turns every character above 0x7F into '?' (0x3F). The array holds exactly
        // one byte per character and has no terminating zero.
        byte[] temp;
        System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
        temp = asciiEncoding.GetBytes(str);
        return temp;
    }

    //--------------------------------------------------
    public string ByteArrayToASCII(byte[] arr)
    {
        // Decodes the whole array, not just up to the first zero byte. A 256-byte reply buffer
        // therefore gives a 256-character string whose tail is '\0' characters, and bytes above
        // 0x7F come out as '?'.
        string result=string.Empty;
        System.Text.ASCIIEncoding  asciiEncoding = new System.Text.ASCIIEncoding ();
        result = asciiEncoding.GetString(arr, 0, arr.Length);
        return result;
    }

    //--------------------------------------------------
    public void ClearStringArray(ref string[] src)
    {
        // Sets every element to an empty string rather than null, so callers can use IndexOf on
        // entries that were not refilled.
        for (int i=src.GetLowerBound(0);i<=src.GetUpperBound(0);i++)
        {
            src[i]="";    
        }
    }
    //--------------------------------------------------
    public void ClearCharArray(ref char[] src)
    {
        for (int i = src.GetLowerBound(0); i <= src.GetUpperBound(0); i++)
        {
            src[i] = '\0';
        }
    }
    public void ClearByteArray(ref byte[] src)
    {
        // Zeroes the array in place. A null array throws NullReferenceException at GetLowerBound.
        for (int i = src.GetLowerBound(0); i <= src.GetUpperBound(0); i++)
        {
            src[i] = 0x00;
        }
    }

    //--------------------------------------------------
    public string GetInverted(string Data)
    {
        string Result = String.Empty;
        // Reverses the characters, so "ABC" becomes "CBA". WriteMifare uses this to store its text
        // in reverse order.
        for (int j = Data.Length - 1; j >= 0; j += -1)
        {
            Result += Data[j];
        }
        return Result;
    }
    public string GetByteDataBufferToHex(byte[] Src, int BStart, int BStop)
    {
        string Result=string.Empty;

        // Both ends are inclusive: BStart 3 and BStop 6 cover four bytes and give eight hex
        // digits. A BStop below BStart gives an empty string.
        for (int j = BStart; j <= BStop; j++)
        {
            Result += Src[j].ToString("X2");
        }
        return Result;
    }
    public string GetByteDataBufferToHexInverted(byte[] Src, int BStart, int BStop)
    {
        string Result = string.Empty;

        // Walks from BStop down to BStart, so bytes {0x12, 0x34} over 0..1 give "3412". ReadMifare
        // uses this to undo the reversal made by WriteMifare.
        for (int j = BStop; j >= BStart; j += -1)
        {
            Result += Src[j].ToString("X2");
        }
        return Result;
    }
    //--------------------------------------------------
    public string GetByteBufferToHex(byte[] Src,int DataLen)
    {
        string Result=string.Empty;
       // Converts the first DataLen bytes. DataLen 0 gives an empty string, and a DataLen beyond
       // the array throws IndexOutOfRangeException.
       for(int j = 0; j <= DataLen - 1; j++)
       {
           Result += Src[j].ToString("X2");
       }
       return Result;
    }
    //--------------------------------------------------
    public string ASCIIToHex(string Input)
    {
        string result=String.Empty;
        System.Text.StringBuilder Sb= new System.Text.StringBuilder();
        char c;
        // Writes each character's code with at least two hex digits, so "AB" gives "4142". A
        // character above 0xFF gives more digits (for example 0x20AC gives "20AC"), so the output
        // is not always two digits per character.
        for (int i=0;i<Input.Length;i++)
        {
            c=Input[i];
            Sb.Append(Convert.ToInt32(c).ToString ("X2"));
        }
        result = Sb.ToString();
        return result;
    }
    //--------------------------------------------------
    public string HexToASCII(string Input)
    {
        string result = String.Empty;
        System.Text.StringBuilder Sb = new System.Text.StringBuilder();
        // Consumes two hex digits per character and ignores an odd trailing digit, so "41424"
        // gives "AB".
        for (int i = 0; i <= Input.Length - 2; i += 2)
        {
            Sb.Append(Convert.ToChar(Convert.ToByte(Input.Substring(i, 2), 16))).ToString();
        }
        result = Sb.ToString();
        return result;
    }

    //--------------------------------------------------
    public int HexToInt(string Input)
    {
        // Base-16 parsing accepts an optional "0x" prefix, which is why the other methods build
        // byte values as "0x" plus two digits. For example, "FF" gives 255.
        return Convert.ToInt32(Input, 16);
    }
    //--------------------------------------------------
    public byte[] HexToByteArray(string input)
    {
        byte[] result;
        int Index = 0;
        // Expects an even-length string. "ABC" gets a 1-byte result, and the second step asks for
        // two characters from index 2, which throws ArgumentOutOfRangeException.
        result = new byte[input.Length / 2];
        for (int i = 0; i <= input.Length - 1; i += 2)
        {
            result[Index] = Convert.ToByte(input.Substring(i, 2).ToString(), 16);
            Index++;
        }
        return result;
    }

    //--------------------------------------------------
    public string ByteToHex(byte[] src)
    {
        string Result=string.Empty;
        
        // Hex text of the whole array; a 256-byte buffer gives 512 characters.
        for (int l = src.GetLowerBound(0); l <= src.GetUpperBound(0); l++)
        {
            Result += src[l].ToString("X2");
        }
        return Result;
    }

    //--------------------------------------------------
    public byte[] GetASCIIByteDynamic(string src)
    {
        byte[] result;
        // Unlike GetASCIIByte, the array is exactly as long as the string and has no terminating
        // zero.
        System.Text.ASCIIEncoding  asciiEncoding=new System.Text.ASCIIEncoding ();
        result = asciiEncoding.GetBytes(src);
        return result;
    }

    //--------------------------------------------------
    public byte[] GetASCIIByte(string src)
    {
        // Fixed 256-byte zero-filled buffer, so native code receives the text as a null-terminated
        // C string. Each character is cast to byte and keeps only its low 8 bits. A 256-character
        // string leaves no terminating zero, and anything longer throws IndexOutOfRangeException.
        byte[] result = new byte[256];
        for (int l = 0; l <= src.Length - 1; l++)
        {
            result[l] =(byte)Convert.ToChar(src.Substring(l, 1));
        }
        return result;
    }

    //--------------------------------------------------
    public char[] GetASCIIChar(string src)
    {
        char[] result;
        // An empty string makes this size -1, which throws OverflowException before ToCharArray
        // runs. Otherwise ToCharArray's own array replaces this one.
        result = new char[src.Length - 1];
        result = src.ToCharArray(); 
        return result;
    }

    //--------------------------------------------------
    public string GetRTS()
    {
        // Returns the RTS state text that FECOM_DoPortCmd writes into Value_Array, trimmed, or an
        // empty string when the command returns non-zero.
        string Result = string.Empty;

        Result = "";
        // These line commands use iPortHnd, the opened COM port handle, like SetOn and Initialize.
        R_Result = FECOM_DoPortCmd(iPortHnd, GetASCIIByte("GetRTS"), Value_Array);
        if (R_Result == 0)
        {
            Result = ByteArrayToASCII(Value_Array).Trim();
        }
        return Result;
    }
    //--------------------------------------------------
    public bool SetRTS(string cmd)
    {
        // Sends cmd as the value of the "SetRTS" command, for example "ON" as SetOn does. Returns
        // true only when the library returns 0.
        R_Result = FECOM_DoPortCmd(iPortHnd, GetASCIIByte("SetRTS"), GetASCIIByte(cmd));
        return (R_Result == 0);
    }
    //--------------------------------------------------
    public bool SetDTR(string cmd)
    {
        // Same as SetRTS, for the DTR line.
        R_Result = FECOM_DoPortCmd(iPortHnd, GetASCIIByte("SetDTR"), GetASCIIByte(cmd));
        return (R_Result == 0);
    }

    //--------------------------------------------------
    public string GetDTR()
    {
        // DTR counterpart of GetRTS, sharing Value_Array with the other line queries.
        string Result = string.Empty;

        Result = "";
        R_Result = FECOM_DoPortCmd(iPortHnd, GetASCIIByte("GetDTR"), Value_Array);
        if (R_Result == 0)
        {
            Result = ByteArrayToASCII(Value_Array).Trim();
        }
        return Result;
    }
    //--------------------------------------------------
    public string GetCTS()
    {
        // Unlike the other getters, this one decodes with Encoding.Default and does not trim. The
        // result always has Value_Array's 17 characters, including any trailing '\0'.
        string Result = string.Empty;
        Result = "";
        R_Result = FECOM_DoPortCmd(iPortHnd, GetASCIIByte("GetCTS"), Value_Array);
        if (R_Result == 0)
        {
            Result = System.Text.Encoding.Default.GetString(Value_Array, 0, Value_Array.Length);
        }
        return Result;
    }
    //--------------------------------------------------
    public string GetDSR()
    {
        // DSR query, following the same pattern as GetRTS; GetDCD below does the same for DCD.
        string Result = string.Empty;
        Result = "";
        R_Result = FECOM_DoPortCmd(iPortHnd, GetASCIIByte("GetDSR"), Value_Array);
        if (R_Result == 0)
        {
            Result = ByteArrayToASCII(Value_Array).Trim();
        }
        return Result;
    }
    //--------------------------------------------------
    public string GetDCD()
    {
        string Result = string.Empty;
        Result = "";
        R_Result = FECOM_DoPortCmd(iPortHnd, GetASCIIByte("GetDCD"), Value_Array);
        if (R_Result == 0)
        {
            Result= ByteArrayToASCII(Value_Array).Trim();
        }
        return Result;
    }
    //--------------------------------------------------
    public bool NotCTS()
    {
        // Value_Array is zeroed first, so text left by an earlier query, such as an "OFF" reply,
        // cannot make this one look down.
        bool Result = false;
        string CTS=string.Empty;
        Result=false;
        ClearByteArray(ref Value_Array);
        R_Result = FECOM_DoPortCmd(iPortHnd, GetASCIIByte("GetCTS"), Value_Array);
        CTS = System.Text.Encoding.Default.GetString(Value_Array, 0, Value_Array.Length);
        // CTS counts as down when the reply contains "OFF" or when the query fails.
        Result = (R_Result != 0) || (CTS.IndexOf("OFF")>=0);
        // IsReaderDown subscribers receive the same value that is returned.
        if (IsReaderDown!=null){IsReaderDown(Result);}
        return Result;
    }
    //--------------------------------------------------
    public bool CheckReaderCTS()
    {
        // Runs only on a serial connection: up to three CTS checks, and after each failed one
        // SetOn raises DTR and RTS again. Example: a first check that finds the line down and a
        // second that finds it up gives true after two checks. A USB connection skips the loop and
        // returns false.
        bool Result = false;
        if (IsCom)
        {
            LastCTS = false;
            for (int i = 1; i <= 3; i++)
            {
                // Lets queued window messages run between checks, so other event handlers may
                // execute here.
                System.Windows.Forms.Application.DoEvents();
                if (NotCTS())
                {
                    SetOn();
                    Result = false;
                }
                else
                {
                    Result = true;
                }
                if (Result) { break; }
            }
        }
        LastCTS = Result;
        return Result;
    }
    //-------------------------------------------------
    public bool SetOn()
    {
        // Raises DTR first and then RTS. The result is true only when both FECOM_DoPortCmd calls
        // return exactly 1; Initialize and CheckReaderCTS do not look at it.
        bool Re1;
        bool Re2;
        Re1=false;
        Re2=false;
        Re1 = (FECOM_DoPortCmd(iPortHnd, GetASCIIByte("SetDTR"), GetASCIIByte("ON")) == 1);
        Re2 = (FECOM_DoPortCmd(iPortHnd, GetASCIIByte("SetRTS"), GetASCIIByte("ON")) == 1);
        return (Re1 & Re2);
    }
    //-------------------------
    public void OnConnect(IntPtr wParam, IntPtr lParam)
    {
    }
    //--------------------------------------------------
    public int IsUSBDevice()
    {
        // iPortHnd holds a USB device handle only after InitializeUSB; after a serial Initialize
        // it holds a serial port handle.
        return FEUSB_IsDevicePresent(iPortHnd);
    }
    //--------------------------------------------------
    public bool InitializeUSB()
    {
        // The order matters: the reader object comes first, then the device, and then the device
        // handle is attached to the reader. Both handles start at -1 so that ReaderUnload skips
        // any step that did not happen. Unlike Initialize, this sets IsUSB rather than IsCom and
        // does not call SetOn.
        bool Result=false;
        FEUSB_SCANSEARCH Search_Opt;
        Search_Opt = new FEUSB_SCANSEARCH();
        Result = false;
        IsActive = false;
        iReaderHnd = -1;
        iPortHnd = -1;

        iReaderHnd = FEISC_NewReader(0);
        if (iReaderHnd > 0)
        {
            SetReaderText("iReaderHnd = OK");
            // Clearing the library's scan list beforehand means results of an earlier scan are not
            // kept.
            FEUSB_ClearScanList();
            // suche gezielt nach einem Selretec-Device
            iPortHnd = FEUSB_ScanAndOpen(FEUSB_SCAN_FIRST, ref Search_Opt);
            if (iPortHnd > 0)
            {
                SetReaderText("iPortHnd = OK");
                // das FEUSB-Handle an den Leser übergeben
                R_Result = FEISC_SetReaderPara(iReaderHnd, GetASCIIByte("PortHnd"), GetASCIIByte(iPortHnd.ToString()));
                Result=true;
            }
            else
            {
                // The negative code is turned into text by the USB library and raised through
                // GetReaderText.
                GetSelretecErrorTextUSB(iPortHnd);
            }
        }
        IsActive = Result;
        IsUSB = IsActive;
        // On any failure the partly created handles are released. No port was opened then, so
        // at most the reader object is deleted.
        if (!IsActive) { ReaderUnload(); }
        return Result;
    }
    //--------------------------------------------------
    public bool Initialize(string Port)
    {
        // Serial setup runs in a fixed order: create the reader, open the port, attach the port
        // handle as decimal text (handle 12 becomes "12"), set the port parameters and raise DTR.
        // Once the reader exists, only iPortHnd > 0 decides success; the codes of the parameter
        // calls are overwritten without being checked. On success SetOn raises DTR and RTS, and on
        // failure ReaderUnload releases whatever exists.
        bool Result = false;
        IsActive = false;
        iReaderHnd = -1;
        iPortHnd = -1;

        iReaderHnd = FEISC_NewReader(0);
        if (iReaderHnd > 0)
        {
            if (GetReaderText!=null)GetReaderText("iReaderHnd = OK");
            // The whole Port text is stored in a zero-filled buffer, so it ends with a null.
            My_ComArray = GetASCIIByte(Port);
            // An exception from the native call, such as DllNotFoundException when the library
            // file cannot be loaded, resets both handles so that the check below takes the error
            // branch.
            try
            {
                iPortHnd = FECOM_OpenPort(My_ComArray);
            }
            catch (Exception)
            {
                iReaderHnd = -1;
                iPortHnd = -1;
            }
            if (iPortHnd > 0)
            {

                if (GetReaderText != null)GetReaderText("iPortHnd = OK");
                // das Port-Handle an den Leser übergeben
                R_Result = FEISC_SetReaderPara(iReaderHnd, GetASCIIByte("PortHnd"), GetASCIIByte(iPortHnd.ToString()));
                R_Result = FEISC_SetReaderPara(iPortHnd, GetASCIIByte("PowerOnTime"), GetASCIIByte("10"));	//10 ms
                R_Result = FEISC_SetReaderPara(iPortHnd, GetASCIIByte("WaitAfterPowerOn"), GetASCIIByte("100"));	//100 ms

                // weitere Parameter einstellen
                R_Result = FECOM_SetPortPara(iPortHnd, GetASCIIByte("Baud"), GetASCIIByte(sBaud));
                R_Result = FECOM_SetPortPara(iPortHnd, GetASCIIByte("Frame"), GetASCIIByte(sFrame));
                // Timeout is given in milliseconds as text ("1000"); 300 ms is the minimum.
                R_Result = FECOM_SetPortPara(iPortHnd, GetASCIIByte("Timeout"), GetASCIIByte(sTimeout)); //min 300ms
                R_Result = FECOM_SetPortPara(iPortHnd, GetASCIIByte("CharTimeoutMpy"), GetASCIIByte("9"));
                R_Result = FECOM_DoPortCmd(iPortHnd, GetASCIIByte("SetDTR"), GetASCIIByte("ON"));
                Result = true;
            }
            else
            {
                if (GetReaderText != null)GetReaderText("iPortHnd = ERROR");
            }
        }
        else 
        {
            if (GetReaderText != null)GetReaderText("iReaderHnd = ERROR");
        }

        IsActive = Result;
        IsCom=IsActive;

        if (!IsActive) 
        { ReaderUnload(); }
        else
        {
            SetOn();
        }
        return Result;
    }
    //--------------------------------------------------
    public bool Initialize_alt(string Port)
    {
        // Same serial setup as Initialize, but FECOM_OpenPort is not wrapped in try/catch. An
        // exception from it therefore reaches the caller with iReaderHnd still set. This version
        // also clears IsCom at the start and reports some steps through SetReaderText.
        bool Result = false;
        IsCom = false;
        IsActive = false;
        iReaderHnd = -1;
        iPortHnd = -1;

        iReaderHnd = FEISC_NewReader(0);
        if (iReaderHnd > 0)
        {
            SetReaderText("iReaderHnd = OK");
            My_ComArray = GetASCIIByte(Port);
            iPortHnd = FECOM_OpenPort(My_ComArray);
            if (iPortHnd > 0)
            {
                if (GetReaderText != null)GetReaderText("iPortHnd = OK");
                // das Port-Handle an den Leser übergeben
                R_Result = FEISC_SetReaderPara(iReaderHnd, GetASCIIByte("PortHnd"), GetASCIIByte(iPortHnd.ToString()));
                R_Result = FEISC_SetReaderPara(iPortHnd, GetASCIIByte("PowerOnTime"), GetASCIIByte("10"));	//10 ms
                R_Result = FEISC_SetReaderPara(iPortHnd, GetASCIIByte("WaitAfterPowerOn"), GetASCIIByte("100"));	//100 ms

                // weitere Parameter einstellen
                R_Result = FECOM_SetPortPara(iPortHnd, GetASCIIByte("Baud"), GetASCIIByte(sBaud));
                R_Result = FECOM_SetPortPara(iPortHnd, GetASCIIByte("Frame"), GetASCIIByte(sFrame));
                R_Result = FECOM_SetPortPara(iPortHnd, GetASCIIByte("Timeout"), GetASCIIByte(sTimeout)); //min 300ms
                R_Result = FECOM_SetPortPara(iPortHnd, GetASCIIByte("CharTimeoutMpy"), GetASCIIByte("9"));
                R_Result = FECOM_DoPortCmd(iPortHnd, GetASCIIByte("SetDTR"), GetASCIIByte("ON"));
                Result = true;
            }
            else 
            {
                SetReaderText("iPortHnd = ERROR");
            }
        }
        else 
        {
            SetReaderText("iReaderHnd = ERROR");
        }

        IsActive = Result;
        IsCom = IsActive;
        if (!IsActive)
        { ReaderUnload(); }
        else
        {
            SetOn();
        }
        return Result;
    }
    //--------------------------------------------------
    public int ReaderUnload_alt()
    {
        // Returns -1 when neither handle is valid, otherwise the code of the last native call
        // made. It always uses the serial close, does not stop RepeatTimer, and leaves both handle
        // fields as they were.
        int Result = 0;
        Result = -1;

        if (iPortHnd > 0)
        {
            Result = FECOM_ClosePort(iPortHnd);
        }
        if (iReaderHnd > 0) Result = FEISC_DeleteReader(iReaderHnd);
        IsActive = false;
        return Result;
    }
    //--------------------------------------------------
    public int ReaderUnload()
    {
        // Returns -1 when nothing was released, otherwise the last native close or delete code.
        // Exceptions from the close calls are swallowed, so the reader object is still deleted
        // afterwards.
        int Result = 0;
        Result = -1;
        // Turning the timer off also ends a GetUID_Repeat loop that is waiting on it, for example
        // when this runs from an event handler during that loop's DoEvents.
        RepeatTimer.Enabled = false;
        if (iPortHnd > 0)
        {
            if (IsCom) 
            {
                try
                {
                    Result = FECOM_ClosePort(iPortHnd);
                }
                catch (Exception)
                {                    
                }
            }
            if (IsUSB)
            {
                try
                {
                    Result = FEUSB_CloseDevice(iPortHnd);
                }
                catch (Exception)
                {
                }

            }
            // The port handle is reset only when a transport flag shows which close call was used.
            if (IsCom || IsUSB) { iPortHnd = -1; }
        }

        // Handles are reset after closing, so calling this twice, or again from the finaliser,
        // does not pass stale handles to the native library.
        if (iReaderHnd > 0) { Result = FEISC_DeleteReader(iReaderHnd); iReaderHnd = -1; }
        IsActive = false;
        return Result;
    }
    //--------------------------------------------------
    public bool GetSoftwareVersion()
    {
        // Read_Array is zeroed first, so a failed call builds the result from zeros. Only the last
        // assignment to SoftwareInfo survives: 16 hex characters of the reply text starting at
        // index 1.
        SoftwareInfo = "";
        ClearByteArray(ref Read_Array);
        R_Result = FEISC_0x65_SoftVersion(iReaderHnd, cBusAdr, Read_Array, iDataType);
        GetErrorText(R_Result);
        SoftwareInfo = "Software Revision\r\nHardware Type\r\nReader Firmware\r\nTransponder Types";
        SoftwareInfo = ByteToHex(Read_Array);
        SoftwareInfo = SoftwareInfo.Substring(1, 16);
        return (R_Result==0);
    }
    //--------------------------------------------------
    public bool GetReaderInfo_Ex(byte index)
    {
        // Same parsing as GetReaderInfo, without setting IsUHF and IsHF. Read_Array is not cleared
        // first, so a failed call parses whatever bytes an earlier call left there.
        string Info = "";
        int iStatus = 0;

        ClearStringArray(ref InfoReader);
        R_Result = FEISC_0x66_ReaderInfo(iReaderHnd, cBusAdr, index, Read_Array, iDataType);
        GetErrorText(R_Result);

        Info = ByteToHex(Read_Array);
        InfoReader[0] = "Software Revision:" + Info.Substring(0, 6);
        InfoReader[1] = "Hardware Type:= 0x" + Info.Substring(6, 2);
        iStatus = Convert.ToInt32(("0x" + Info.Substring(8, 2)), 16);
        InfoReader[2] = "Reader Type:" + iStatus.ToString() + " / " + GetReaderTyp(iStatus);
        InfoReader[3] = "Transponder Types:" + Info.Substring(10, 4);
        return (R_Result == 0);
    }

    //--------------------------------------------------
    public bool GetReaderInfo(byte index)
    {
        // The 0x66 reply in Read_Array becomes hex text and is cut by character offsets.
        // Characters 0-5 (three bytes) show the software revision, 6-7 the hardware type, 8-9 the
        // reader type code and 10-13 the transponder types. Example: a fifth byte of 0x1F gives
        // code 31, which GetReaderTyp maps to FEDM_ISC_NAME_ISCM02. The reply is parsed even when
        // the call fails.
        string Info = "";
        int iStatus = 0;

        ClearStringArray(ref InfoReader);
        R_Result = FEISC_0x66_ReaderInfo(iReaderHnd, cBusAdr, index, Read_Array, iDataType);
        GetErrorText(R_Result);

        Info = ByteToHex(Read_Array);
        InfoReader[0] = "Software Revision:" + Info.Substring(0, 6);
        InfoReader[1] = "Hardware Type:= 0x" + Info.Substring(6, 2);
        iStatus = Convert.ToInt32(("0x" + Info.Substring(8, 2)), 16);
        InfoReader[2] = "Reader Type:" + iStatus.ToString() + " / " + GetReaderTyp(iStatus);
        InfoReader[3] = "Transponder Types:" + Info.Substring(10, 4);
        // The band flags come from substrings of the display name. IsHF matches every name that
        // contains "M02", such as "ISC.M02" and "ISC.M02.M8".
        IsUHF=((InfoReader[2].IndexOf("MU02")>=0)|(InfoReader[2].IndexOf("MU95")>=0));
        // Because this is a substring test, code 80 also sets IsHF, since the FEDM_ISC_NAME_CPRM02
        // text contains "M02". The FEDM_ISC_NAME_ISCMU02 text does not set it, because "MU02" does
        // not contain "M02".
        IsHF = (InfoReader[2].IndexOf("M02") >= 0);
        return (R_Result == 0);
    }
    private int CheckSelretecVersion()
    {
        // Reads both library versions into COMVersion and ISCVersion, then sets ReaderInfo from
        // the freshly zeroed Read_Array, which gives 256 '\0' characters. It returns 0 in every
        // case.
        int Result = 0;

        Result = 0;
        COMVersion = GetCOMDLLVersion();
        ISCVersion = GetISCDLLVersion();

        ClearByteArray(ref Read_Array);

        Result = 0;
        ReaderInfo = ByteArrayToASCII(Read_Array);
        return Result;
    }
    //--------------------------------------------------
    public string GetCOMDLLVersion()
    {
        // The library writes its version text into Read_Array. The decoded string keeps the
        // buffer's full 256 characters, so trailing '\0' characters follow the text. The status
        // text is raised before the call.
        string Result = "";
        Result = "";
        SetReaderText("GetCOMDLLVersion");
        FECOM_GetDLLVersion(Read_Array);
        Result = ByteArrayToASCII(Read_Array);
        return Result;
    }
    //--------------------------------------------------
    public string GetISCDLLVersion()
    {
        // Reader-library counterpart of GetCOMDLLVersion, sharing Read_Array with it.
        string Result = "";
        Result = "";
        SetReaderText("GetISCDLLVersion");
        FEISC_GetDLLVersion(Read_Array);
        Result = ByteArrayToASCII(Read_Array);
        return Result;
    }
    //--------------------------------------------------
    public bool WriteEPC_UHF(byte BNr, byte Blaenge, string Data, int Index) 
    {
        // Writes blocks of 2 bytes each to the transponder whose 24-character UID is in UIDNr. The
        // request has 20 header bytes followed by the data: the UID in bytes 3 to 14, the mode in
        // 15 (0x01 here, 0x03 in WriteTagBlock24_UHF), the block address in 17 and the block count
        // in 18. Blaenge 2 gives a 24-byte request.
        bool Result = false;
        string Uid = string.Empty;
        byte[] WriteData;
        int arraylenght = 0;
        int bCount = 0;

        if (UIDNr.Length != 24) { return false; }
        arraylenght = 20 + (Blaenge * 2);
        WriteData = new byte[Blaenge * 2];

        Write_Array = new byte[arraylenght];
        Write_Array[0] = 0x24;                                                 // LEN
        Write_Array[1] = 0x31;
        Write_Array[2] = 0x0C;                                                 // HF_RTF_14443A_UIC
        // Each UID byte is parsed from two hex characters with a "0x" prefix. A character that is
        // not a hex digit throws FormatException.
        Write_Array[3] = Convert.ToByte("0x" + UIDNr[0] + UIDNr[1], 16);         // UID
        Write_Array[4] = Convert.ToByte("0x" + UIDNr[2] + UIDNr[3], 16);
        Write_Array[5] = Convert.ToByte("0x" + UIDNr[4] + UIDNr[5], 16);
        Write_Array[6] = Convert.ToByte("0x" + UIDNr[6] + UIDNr[7], 16);
        Write_Array[7] = Convert.ToByte("0x" + UIDNr[8] + UIDNr[9], 16);
        Write_Array[8] = Convert.ToByte("0x" + UIDNr[10] + UIDNr[11], 16);
        Write_Array[9] = Convert.ToByte("0x" + UIDNr[12] + UIDNr[13], 16);
        Write_Array[10] = Convert.ToByte("0x" + UIDNr[14] + UIDNr[15], 16);
        Write_Array[11] = Convert.ToByte("0x" + UIDNr[16] + UIDNr[17], 16);
        Write_Array[12] = Convert.ToByte("0x" + UIDNr[18] + UIDNr[19], 16);
        Write_Array[13] = Convert.ToByte("0x" + UIDNr[20] + UIDNr[21], 16);
        Write_Array[14] = Convert.ToByte("0x" + UIDNr[22] + UIDNr[23], 16);
        Write_Array[15] = 0x01;  //MODE
        Write_Array[16] = 0x00;  //OPTION

        Write_Array[17] = BNr;    //ADRESS    Block
        Write_Array[18] = Blaenge;  //Anzahl    Blaenge
        Write_Array[19] = 0x02;
        //----------------
        bCount = Data.Length;
        // The padding appends "00" pairs until the text holds Blaenge*4 characters. For example,
        // with Blaenge = 4 and Data = "" it appends 8 pairs, which is 8 bytes. If the padded data
        // yields more than Blaenge*2 bytes, the copy below runs past the end of Write_Array and
        // throws IndexOutOfRangeException.
        for (; bCount < Blaenge * 4; bCount += 2)
        {
            Data += "00";
        }
        WriteData = HexToByteArray(Data);
        bCount = 0;
        for (; bCount <= WriteData.Length - 1; bCount++)
        {
            Write_Array[20 + bCount] = WriteData[bCount];
        }
        //-----------------------------
        R_Result = FEISC_0xB0_ISOCmd(iReaderHnd, cBusAdr, Write_Array, Write_Array.Length, cRspData, ref iRspLen, iDataType);
        GetErrorText(R_Result);
        Result = (R_Result == 0);
        return Result;
    }
    //--------------------------------------------------
    public bool WriteTagBlock(byte BNr, byte Blaenge, string Data, int Index) 
    {
        // Block writes with 4 bytes per block for an 8-byte UID. The request is 13 header bytes
        // followed by Blaenge*4 data bytes: UID at 2 to 9, block address at 10, count at 11, data
        // from 13. Nothing checks the UID length, so a UIDNr shorter than 16 characters throws
        // IndexOutOfRangeException while the header is built.
        bool Result = false;
        byte[] WriteData;
        int arraylenght = 0;
        int bCount = 0;

        // Blaenge 2 gives a 21-byte request that carries 16 hex characters of data.
        arraylenght = 13 + (Blaenge * 4);
        WriteData = new byte[Blaenge * 4];

        Write_Array = new byte[arraylenght];
        Write_Array[0] = 0x24;                                               // LEN
        Write_Array[1] = 0x01;
        Write_Array[2] = Convert.ToByte("0x" + UIDNr[0] + UIDNr[1], 16);     // UID
        Write_Array[3] = Convert.ToByte("0x" + UIDNr[2] + UIDNr[3], 16);
        Write_Array[4] = Convert.ToByte("0x" + UIDNr[4] + UIDNr[5], 16);
        Write_Array[5] = Convert.ToByte("0x" + UIDNr[6] + UIDNr[7], 16);
        Write_Array[6] = Convert.ToByte("0x" + UIDNr[8] + UIDNr[9], 16);
        Write_Array[7] = Convert.ToByte("0x" + UIDNr[10] + UIDNr[11], 16);
        Write_Array[8] = Convert.ToByte("0x" + UIDNr[12] + UIDNr[13], 16);
        Write_Array[9] = Convert.ToByte("0x" + UIDNr[14] + UIDNr[15], 16);

        Write_Array[10] = BNr;    //ADRESS    Block
        Write_Array[11] = Blaenge;  //Anzahl    Blaenge
        Write_Array[12] = 0x04;
        //----------------
        bCount = Data.Length;
        // This pads with "00" pairs up to Blaenge*8 hex characters. Longer Data makes the copy
        // loop overrun the data area.
        for (; bCount < Blaenge * 8; bCount += 2)
        {
            Data += "00";
        }
        WriteData = HexToByteArray(Data);
        bCount = 0;
        for (; bCount <= WriteData.Length - 1; bCount++)
        {
            Write_Array[13 + bCount] = WriteData[bCount];
        }
        //-----------------------------
        R_Result = FEISC_0xB0_ISOCmd(iReaderHnd, cBusAdr, Write_Array, Write_Array.Length, cRspData, ref iRspLen, iDataType);
        GetErrorText(R_Result);
        Result = (R_Result == 0);
        return Result;
    }
    //--------------------------------------------------
    public bool WriteTagBlock24_UHF(byte BNr, byte Blaenge, string Data, int Index)
    {
        // Stricter form of WriteEPC_UHF: both the UID length and the exact data length are checked
        // before the request is built, and it sends mode 0x03 instead of 0x01.
        bool Result = false;
        byte[] WriteData;
        int arraylenght = 0;
        int bCount = 0;

        if (UIDNr.Length != 24)
        {
            SetReaderText("Error:UID length");
            return false;
        }

        // This requires exactly two hex characters per byte at 2 bytes per block. For example,
        // Blaenge = 3 requires 12 characters. Because of this check, the padding loop below
        // appends nothing, except for Blaenge = 0.
        if (Data.Length != (Blaenge * 2) * 2)
        {
            SetReaderText("Error:data length");
            return false;
        }
        // Blaenge 3 gives a 26-byte request: 20 header bytes and 6 data bytes.
        arraylenght = 20 + (Blaenge * 2);
        WriteData = new byte[Blaenge * 2];

        Write_Array = new byte[arraylenght];
        Write_Array[0] = 0x24;                                               // LEN
        Write_Array[1] = 0x31;
        Write_Array[2] = 0x0C;                                               // HF_RTF_14443A_UIC
        Write_Array[3] = Convert.ToByte("0x" + UIDNr[0] + UIDNr[1], 16);     // UID
        Write_Array[4] = Convert.ToByte("0x" + UIDNr[2] + UIDNr[3], 16);
        Write_Array[5] = Convert.ToByte("0x" + UIDNr[4] + UIDNr[5], 16);
        Write_Array[6] = Convert.ToByte("0x" + UIDNr[6] + UIDNr[7], 16);
        Write_Array[7] = Convert.ToByte("0x" + UIDNr[8] + UIDNr[9], 16);
        Write_Array[8] = Convert.ToByte("0x" + UIDNr[10] + UIDNr[11], 16);
        Write_Array[9] = Convert.ToByte("0x" + UIDNr[12] + UIDNr[13], 16);
        Write_Array[10] = Convert.ToByte("0x" + UIDNr[14] + UIDNr[15], 16);
        Write_Array[11] = Convert.ToByte("0x" + UIDNr[16] + UIDNr[17], 16);
        Write_Array[12] = Convert.ToByte("0x" + UIDNr[18] + UIDNr[19], 16);
        Write_Array[13] = Convert.ToByte("0x" + UIDNr[20] + UIDNr[21], 16);
        Write_Array[14] = Convert.ToByte("0x" + UIDNr[22] + UIDNr[23], 16);
        Write_Array[15] = 0x03;  //MODE
        Write_Array[16] = 0x00;  //OPTION

        Write_Array[17] = BNr;    //ADRESS    BNr
        Write_Array[18] = Blaenge;  //Anzahl    Blaenge
        Write_Array[19] = 0x02;
        //----------------
        bCount = Data.Length;
        // Data is already Blaenge*4 characters long at this point, so the loop adds nothing for
        // Blaenge >= 1. Only with Blaenge = 0 does it add one "00" pair, and the copy loop below
        // then indexes past Write_Array.
        for (; bCount <= Blaenge * 2; bCount++)
        {
            Data += "00";
        }
        WriteData = HexToByteArray(Data);
        bCount = 0;
        for (; bCount <= WriteData.Length - 1; bCount++)
        {
            Write_Array[20 + bCount] = WriteData[bCount];
        }
        //-----------------------------
        R_Result = FEISC_0xB0_ISOCmd(iReaderHnd, cBusAdr, Write_Array, Write_Array.Length, cRspData, ref iRspLen, iDataType);
        if (R_Result == 0)
        {
            GetErrorText(R_Result);
        }
        Result = (R_Result == 0);
        GetErrorText(R_Result);
        return Result;
    }
    //--------------------------------------------------
    public bool ReadTagBlock24_UHF(byte BNr, byte BLaenge, int Index)
    {
        // Reads BLaenge blocks of 2 bytes from the transponder in UIDNr and collects them into
        // BlockDataHex. The first response byte is the record count. Records lie 3 bytes apart,
        // and each one contributes the two bytes at p and p1, starting at offsets 3 and 4.
        bool Result = false;
        int i = 0;
        int p = 3;
        int p1 = 4;

        BlockDataHex = "";
        cRspData=new byte[512];
        R_Result = -1;
        //------------------------------------
        if (UIDNr.Length != 24)
        {
            SetReaderText("Error:UID length");
            return false;
        }

        UID_Array24[0] = 0x23;
        UID_Array24[1] = 0x31;
        UID_Array24[2] = 0x0C;

        UID_Array24[3] = Convert.ToByte("0x" + UIDNr[0] + UIDNr[1], 16);		//UID
        UID_Array24[4] = Convert.ToByte("0x" + UIDNr[2] + UIDNr[3], 16);		//UID
        UID_Array24[5] = Convert.ToByte("0x" + UIDNr[4] + UIDNr[5], 16);		//UID
        UID_Array24[6] = Convert.ToByte("0x" + UIDNr[6] + UIDNr[7], 16);		//UID
        UID_Array24[7] = Convert.ToByte("0x" + UIDNr[8] + UIDNr[9], 16);		//UID
        UID_Array24[8] = Convert.ToByte("0x" + UIDNr[10] + UIDNr[11], 16);		//UID
        UID_Array24[9] = Convert.ToByte("0x" + UIDNr[12] + UIDNr[13], 16);		//UID
        UID_Array24[10] = Convert.ToByte("0x" + UIDNr[14] + UIDNr[15], 16);		//UID

        UID_Array24[11] = Convert.ToByte("0x" + UIDNr[16] + UIDNr[17], 16);		//UID
        UID_Array24[12] = Convert.ToByte("0x" + UIDNr[18] + UIDNr[19], 16);		//UID
        UID_Array24[13] = Convert.ToByte("0x" + UIDNr[20] + UIDNr[21], 16);		//UID
        UID_Array24[14] = Convert.ToByte("0x" + UIDNr[22] + UIDNr[23], 16);		//UID

        UID_Array24[15] = 0x03;				//MODE
        UID_Array24[16] = 0x00;				//OPTION

        UID_Array24[17] = BNr;		//ADRESS	Block
        UID_Array24[18] = BLaenge;			//Anzahl	Blaenge
        // iRspLen is reset so that its value after the call comes only from the library. A length
        // of 0 leaves BlockDataHex empty and BlockDataAScII as it was.
        iRspLen = 0;
        R_Result = FEISC_0xB0_ISOCmd(iReaderHnd, cBusAdr, UID_Array24, UID_Array24.Length, cRspData, ref iRspLen, iDataType);
        if (R_Result == 0)
        {
            if (iRspLen > 0)
            {
                i = 1;
                // Index 0 appends blocks in reply order, and Index 1 prepends them, reversing the
                // block order. With records AA BB and CC DD, Index 0 gives "AABBCCDD" and Index 1
                // gives "CCDDAABB". Any other Index leaves BlockDataHex empty.
                for (; (i <= cRspData[0]); i++)
                {
                    if (Index == 0) BlockDataHex += GetByteDataBufferToHex(cRspData, p, p1);
                    if (Index == 1) BlockDataHex = GetByteDataBufferToHex(cRspData, p, p1) + BlockDataHex;
                    p += 3;
                    p1 += 3;
                }
                BlockDataAScII = HexToASCII(BlockDataHex);
            }
        }
        GetErrorText(R_Result);
        Result = (R_Result == 0);
        return Result;
    }
    //--------------------------------------------------
    public bool ReadMifare(byte BNr, byte BLaenge, int Index)
    {
        // Reads BLaenge blocks without a UID, always with bus address 0xFF. Each block's 16 data
        // bytes are turned into hex in reverse order, which undoes the reversal WriteMifare
        // applies, so text written there reads back in its original order.
        bool Result = false;
        int i = 0;
        int p = 3;
        // Mifare records are 17 bytes each (a status byte and 16 data bytes). The first record's
        // data is at offsets 3..18, and each following record starts 17 bytes later.
        int p1 = 18;

        BlockDataHex = "";
        cRspData = new byte[512];
        R_Result = -1;
        //------------------------------------
        ReadMi_Array[0] = 0x23;
        ReadMi_Array[1] = 0x02;
        ReadMi_Array[2] = BNr;		//ADRESS	Block
        ReadMi_Array[3] = BLaenge;			//Anzahl	Blaenge

        iRspLen = cRspData.Length;
        iRspLen = 0;
        R_Result = FEISC_0xB0_ISOCmd(iReaderHnd, 0xFF, ReadMi_Array, ReadMi_Array.Length, cRspData, ref iRspLen, iDataType);
        GetErrorText(R_Result);
        if (R_Result == 0)
        {
            if (iRspLen > 0)
            {
                if ((Index == 0)|(Index==1))
                {
                    i = 1;
                    for (; (i <= cRspData[0]); i++)
                    {
                        // Index 0 keeps the blocks in reply order and Index 1 puts the last block
                        // first. BlockDataAScII is then decoded from the hex text.
                        if (Index == 0) BlockDataHex += GetByteDataBufferToHexInverted(cRspData, p, p1);
                        if (Index == 1) BlockDataHex = GetByteDataBufferToHexInverted(cRspData, p, p1) + BlockDataHex;
                        p += 17;
                        p1 += 17;
                    }
                    BlockDataAScII = HexToASCII(BlockDataHex);
                }
            }
        }
        Result = (R_Result == 0);
        return Result;
    }
    //--------------------------------------------------
    public bool WriteMifare(byte BNr, byte BLaenge, string Data, int Index) 
    {
        // Writes BLaenge blocks of 16 bytes, taking Data as plain text, not hex. The request is 5
        // header bytes followed by the data, so BLaenge 1 gives 21 bytes. It uses bus address 0xFF
        // and no UID.
        bool Result = false;
        int bCount = 0;
        int EndChar = 0;

        BlockDataHex = "";
        cRspData = new byte[512];
        R_Result = -1;
        //------------------------------------
        EndChar = 5 + (BLaenge * 16) - 1;
        WriteMi_Array = new byte[EndChar + 1];
        WriteMi_Array[0] = 0x24;
        WriteMi_Array[1] = 0x02;
        WriteMi_Array[2] = BNr;		//ADRESS	Block
        WriteMi_Array[3] = BLaenge;			//Anzahl	Blaenge
        WriteMi_Array[4] = 0x10; // 16 anzahl byte 

        bCount = Data.Length;
        // The text is padded with spaces to BLaenge*16 characters and then reversed. For BLaenge 1
        // and "HELLO", eleven spaces followed by "OLLEH" fill bytes 5 to 20. A longer text is
        // reversed as a whole, and only the first BLaenge*16 reversed characters are copied, which
        // come from the end of the text.
        for (; bCount <= ((BLaenge * 16) - 1); bCount++)
        {
            Data += " ";
        }
        Data = GetInverted(Data);
        bCount = 5;
        for (; bCount <= EndChar; bCount++)
        {
            // Each character is cast to byte, keeping only its low 8 bits.
            WriteMi_Array[bCount] = (byte)Data[bCount - 5];
        }

        iRspLen = cRspData.Length;
        iRspLen = 0;
        R_Result = FEISC_0xB0_ISOCmd(iReaderHnd, 0xFF, WriteMi_Array, WriteMi_Array.Length, cRspData, ref iRspLen, iDataType);
        GetErrorText(R_Result);
        Result = (R_Result == 0);
        return Result;
    }
    //--------------------------------------------------
    public bool ReadTagBlock(byte BNr, byte BLaenge, int Index)
    {
        // Block read for an 8-byte UID, 4 bytes per block. It returns false without any call when
        // UIDNr is not 16 characters long. Records lie 5 bytes apart, and each one contributes 4
        // bytes: offsets 3 to 6, then 8 to 11, and so on.
        bool Result = false;
        int i = 0;
        int p = 3;
        int p1 = 6;

        BlockDataHex = "";
        cRspData = new byte[512];
        R_Result = -1;
        //------------------------------------
        if (UIDNr.Length != 16) { return false; }
        UID_Array[0] = 0x23;
        UID_Array[1] = 0x01;
        UID_Array[2] = Convert.ToByte("0x" + UIDNr[0] + UIDNr[1], 16);		//UID
        UID_Array[3] = Convert.ToByte("0x" + UIDNr[2] + UIDNr[3], 16);		//UID
        UID_Array[4] = Convert.ToByte("0x" + UIDNr[4] + UIDNr[5], 16);		//UID
        UID_Array[5] = Convert.ToByte("0x" + UIDNr[6] + UIDNr[7], 16);		//UID
        UID_Array[6] = Convert.ToByte("0x" + UIDNr[8] + UIDNr[9], 16);		//UID
        UID_Array[7] = Convert.ToByte("0x" + UIDNr[10] + UIDNr[11], 16);		//UID
        UID_Array[8] = Convert.ToByte("0x" + UIDNr[12] + UIDNr[13], 16);		//UID
        UID_Array[9] = Convert.ToByte("0x" + UIDNr[14] + UIDNr[15], 16);		//UID
        UID_Array[10] = BNr;		//ADRESS	Block
        UID_Array[11] = BLaenge;			//Anzahl	Blaenge
        iRspLen = 0;

        R_Result = FEISC_0xB0_ISOCmd(iReaderHnd, cBusAdr, UID_Array, UID_Array.Length, cRspData, ref iRspLen, iDataType);
        if (R_Result == 0)
        {
            if (iRspLen > 0)
            {
                i = 1;
                for (; (i <= cRspData[0]); i++)
                {
                    if (Index == 0) BlockDataHex += GetByteDataBufferToHex(cRspData, p, p1);
                    if (Index == 1) BlockDataHex = GetByteDataBufferToHex(cRspData, p, p1)+ BlockDataHex;
                    p += 5;
                    p1 += 5;
                }
                BlockDataAScII = HexToASCII(BlockDataHex);
           }
        }
        GetErrorText(R_Result);
        Result = (R_Result == 0);
        return Result;
    }
    //--------------------------------------------------
    public bool SelectMifare()
    {
        // Left-pads UIDNr with '0' to 16 characters, so "04A1B2C3" becomes "0000000004A1B2C3", and
        // an empty UIDNr gives a UID of eight zero bytes. Longer values use only their first 16
        // characters.
        bool Result = false;
        string UID = "";
        int i = 0;

        Result = false;
        UID = UIDNr;
        i = UIDNr.Length;
        for (; i <= 15; i++)
        {
            UID = "0" + UID;
        }
        SelMifare_Array[0] = 0x25;
        SelMifare_Array[1] = 0x01;

        SelMifare_Array[2] = Convert.ToByte("0x" + UID[0] + UID[1], 16);		//UID
        SelMifare_Array[3] = Convert.ToByte("0x" + UID[2] + UID[3], 16);		//UID
        SelMifare_Array[4] = Convert.ToByte("0x" + UID[4] + UID[5], 16);		//UID
        SelMifare_Array[5] = Convert.ToByte("0x" + UID[6] + UID[7], 16);		//UID
        SelMifare_Array[6] = Convert.ToByte("0x" + UID[8] + UID[9], 16);		//UID
        SelMifare_Array[7] = Convert.ToByte("0x" + UID[10] + UID[11], 16);		//UID
        SelMifare_Array[8] = Convert.ToByte("0x" + UID[12] + UID[13], 16);		//UID
        SelMifare_Array[9] = Convert.ToByte("0x" + UID[14] + UID[15], 16);		//UID
        // Here iRspLen starts at the buffer size (512 after New_Init) rather than at 0.
        iRspLen = cRspData.Length;
        R_Result = FEISC_0xB0_ISOCmd(iReaderHnd, cBusAdr, SelMifare_Array, SelMifare_Array.Length, cRspData, ref iRspLen, iDataType);
        GetErrorText(R_Result);
        Result = (R_Result == 0);
        return Result;
    }
    //--------------------------------------------------
    public bool SetKeyMifare(byte Block)
    {
        // Builds a 10-byte request for the 0xB2 call: FEISC_ISO_COMMAND, 0x0A, the block number,
        // 0x00, then six key bytes. For example, "FFFFFFFFFFFF" gives six 0xFF bytes.
        bool Result = false;
        Result = false;

        Key_Array[0] = FEISC_ISO_COMMAND;
        Key_Array[1] = 0x0A;
        Key_Array[2] = Block;
        Key_Array[3] = 0x00;

        // Only a key of exactly 12 characters is parsed; any other length, including an empty one,
        // sends six zero bytes.
        if (MifareKey.Length == 12)
        {
            Key_Array[4] = Convert.ToByte(("0x" + MifareKey[0] + MifareKey[1]), 16);
            Key_Array[5] = Convert.ToByte(("0x" + MifareKey[2] + MifareKey[3]), 16);
            Key_Array[6] = Convert.ToByte(("0x" + MifareKey[4] + MifareKey[5]), 16);
            Key_Array[7] = Convert.ToByte(("0x" + MifareKey[6] + MifareKey[7]), 16);
            Key_Array[8] = Convert.ToByte(("0x" + MifareKey[8] + MifareKey[9]), 16);
            Key_Array[9] = Convert.ToByte(("0x" + MifareKey[10] + MifareKey[11]), 16);
        }
        else
        {
            Key_Array[4] = 0x00;
            Key_Array[5] = 0x00;
            Key_Array[6] = 0x00;
            Key_Array[7] = 0x00;
            Key_Array[8] = 0x00;
            Key_Array[9] = 0x00;
        }

        iReqLen = Key_Array.Length;
        iRspLen = cRspData.Length;
        R_Result = FEISC_0xB2_ISOCmd(iReaderHnd, cBusAdr, Key_Array, Key_Array.Length, cRspData, ref iRspLen, iDataType);
        GetErrorText(R_Result);
        Result = (R_Result == 0);
        return Result;
    }
    //--------------------------------------------------
    public bool GetUID_Repeat()
    {
        // Retries GetUID until one call succeeds or RepeatTimer's next Tick switches the timer
        // off. With the default 100 ms interval it keeps trying for about that long, and
        // RW_TimeInterval changes the budget. DoEvents is what lets the Tick run inside this loop.
        // The return value is the last GetUID result.
        bool Result = false;

        RepeatTimer.Enabled = true;
        do
        {
            System.Windows.Forms.Application.DoEvents();
            Result = GetUID();
            if (Result)
            {
                RepeatTimer.Enabled = false;
            }
        }
        while (RepeatTimer.Enabled);
        return Result;
    }
    //--------------------------------------------------
    public bool SetRFReset()
    {
        // Unlike most commands, its code is not passed to GetErrorText, so LastErrorID stays as it
        // was and GetReaderText is not raised.
        bool Result = false;
        R_Result = FEISC_0x69_RFReset(iReaderHnd, cBusAdr);
        Result = (R_Result == 0);
        return Result;
    }

    //--------------------------------------------------
    public void Delay(int MS)
    {
        // Busy-waits while pumping window messages, so event handlers can run during the wait. A
        // zero or negative MS returns at once. Environment.TickCount is a signed millisecond
        // count, and if the sum passes int.MaxValue it wraps negative and the loop ends
        // immediately.
        int ThenTime = Environment.TickCount + MS; 
        while(Environment.TickCount < ThenTime) 
        { 
            System.Windows.Forms.Application.DoEvents(); 
        }
    }    

    //--------------------------------------------------
    public bool GetUID()
    {
        // An RF reset and a 10 ms pause come before the inventory request. The reply is converted
        // to hex text and handed to CheckTAGData, which sets TagTyp and extracts the UID. The
        // result is true only when the command returned 0 and a UID was found.
        bool Result = false;
        string TempData = "";

        R_Result = FEISC_0x69_RFReset(iReaderHnd, cBusAdr);

        Delay(10);

        UIDNr = "";

        // The request is the two bytes 0x01 0x00, and iRspLen starts at the response buffer's
        // size.
        cReqData[0] = 0x01;
        cReqData[1] = 0x00;
        iReqLen = cReqData.Length;
        iRspLen = cRspData.Length;
        R_Result = FEISC_0xB0_ISOCmd(iReaderHnd, cBusAdr, cReqData, cReqData.Length, cRspData, ref iRspLen, iDataType);
        GetErrorText(R_Result);
        if (R_Result == 0)
        {
            if (iRspLen > 0)
            {
                TempData = GetByteBufferToHex(cRspData, iRspLen);
                // UIDNr stays empty when the response is too short or the first byte is not 1
                // (several transponders answered); the read then fails.
                UIDNr = CheckTAGData(TempData);
            }
        }
        Result = (R_Result == 0) & UIDNr != "";
        return Result;
    }
    //--------------------------------------------------
    private string CheckTAGData(string Data)
    {
        int iStatus = 0;
        string SubStr = "";
        string Result = "";
        // Takes the reply as hex text. A reply shorter than 22 characters (11 bytes) gives an
        // empty UID and an empty TagTyp. Example: "01", "03", "00" followed by 16 UID digits. The
        // count 1 is stripped, the type is "03", and the UID is everything after the first four
        // remaining characters, which is the 16 UID digits.
        TagTyp = "";
        if (Data.Length < 22) return Result;
        // The count byte is parsed from its hex text, so "01" gives 1 and "0A" gives 10.
        iStatus = Convert.ToInt32(Data.Substring(0, 2), 16);
        Data = Data.Substring(2, Data.Length - 2);

        // Only a count of exactly 1 is accepted. The UID is always the rest of the reply text, so
        // its length follows the reply length.
        if (iStatus == 1)
        {
            SubStr = Data.Substring(0, 2);
            // The type byte is parsed as decimal here. GetTransponderTyp then reinterprets the
            // decimal digits as hex, so "84" becomes 84 and then 0x84 again. A type with hex
            // letters, such as "0A", is reported as an unknown type.
            int iType;
            TagTyp = Int32.TryParse(SubStr, out iType) ? GetTransponderTyp(iType) : "unbekannter Typ";

            // For types "03" and "00" the UID starts 2 bytes after the type byte; every other type
            // skips 5 bytes.
            if (SubStr == "03")
            {
                Result = Data.Substring(4, Data.Length - 4);
            }
            else 
            {
                if (SubStr == "00")			//TagIT HF
                {
                    Result = Data.Substring(4, Data.Length - 4);
                }
                else//ICode1
                {
                    Result = Data.Substring(10, Data.Length - 10);
                }
            }
        }
        return Result;
    }
    //--------------------------------------------------
    public int SetRF_ON_OFF(byte index)
    {
        // Passes index straight through as the on/off byte and returns the raw code after
        // reporting it.
        R_Result = -1;
        R_Result = FEISC_0x6A_RFOnOff(iReaderHnd, 0xFF, index);
        GetErrorText(R_Result);
        return R_Result;
    }
    //--------------------------------------------------
    public int SetResetConfig(byte ConfAdr)
    {
        ConfAdr = Convert.ToByte(0xC0);
        R_Result = -1;
        R_Result = FEISC_0x83_ResetConfBlock(iReaderHnd,0xFF, ConfAdr);
        GetErrorText(R_Result);
        return R_Result;
    }
    //--------------------------------------------------
    public int SetConfig_RFPower()
    {
        // Read-modify-write of configuration block 164: only byte 2 changes to RFPower, and the
        // other 13 bytes go back as they were read. Convert.ToByte throws OverflowException for
        // values outside 0 to 255. Unlike WriteUHF_RFInterface, this issues no CPU reset.
        R_Result = -1;
        ClearByteArray(ref Config_Array);
        R_Result = FEISC_0x80_ReadConfBlock(iReaderHnd, 0xFF, FEDM_ISC_TMP_0xB1_REQ_IDS_EXT_CAL_DATA, Config_Array, iDataType);
        if (R_Result == 0)
        {
            Config_Array[2] = Convert.ToByte(RFPower);
            R_Result = FEISC_0x81_WriteConfBlock(iReaderHnd, 0xFF, FEDM_ISC_TMP_0xB1_REQ_IDS_EXT_CAL_DATA, Config_Array, iDataType);
        }
        GetErrorText(R_Result);
        return R_Result;
    }
    //--------------------------------------------------
    public int GetConfig_RFPower()
    {
        // RFPower is taken from byte 2 even when the read fails; the array was zeroed first, so a
        // failed read gives 0.
        R_Result = -1;
        RFPower = -1;
        ClearByteArray(ref Config_Array);
        R_Result = FEISC_0x80_ReadConfBlock(iReaderHnd, 0xFF, FEDM_ISC_TMP_0xB1_REQ_IDS_EXT_CAL_DATA, Config_Array, iDataType);
        RFPower = Config_Array[2];
        GetErrorText(R_Result);
        return R_Result;
    }

    //--------------------------------------------------
    public int GetISOMode()
    {
        // ISOMode is updated only on success, so it stays -1 after a failed read, unlike RFPower.
        R_Result = -1;
        ISOMode = -1;
        ClearByteArray(ref Config_Array);
        R_Result = FEISC_0x80_ReadConfBlock(iReaderHnd, 0xFF, 129, Config_Array, iDataType);
        GetErrorText(R_Result);
        if (R_Result == 0) 
        {
            ISOMode = Config_Array[13];
        
        }
        return R_Result;
    }

    #region//24.02.2015 UHF
    //--------------------------------------------------
    public int WriteUHF_RFInterface(byte[] src) 
    {
        // Writes the caller's buffer as configuration block 164, waits 10 ms and, on success,
        // resets the reader CPU. The reset's own result is ignored; the code reported and returned
        // is that of the write.
        R_Result = -1;
        R_Result = FEISC_0x81_WriteConfBlock(iReaderHnd, 0xFF, FEDM_ISC_TMP_0xB1_REQ_IDS_EXT_CAL_DATA, src, iDataType);
        Delay(10);
        if (R_Result == 0)
        {
            FEISC_0x63_CPUReset(iReaderHnd, 0xFF);
        }
        GetErrorText(R_Result);
        return R_Result;
    }
    //--------------------------------------------------
    public int ReadUHF_RFInterface(ref byte[] src) 
    {
        // Zeroes the caller's buffer and reads block 164 into it. src must not be null; elsewhere
        // the class uses the 14-byte Config_Array for the same block.
        R_Result = -1;
        ClearByteArray(ref src);
        R_Result = FEISC_0x80_ReadConfBlock(iReaderHnd, 0xFF, FEDM_ISC_TMP_0xB1_REQ_IDS_EXT_CAL_DATA, src, iDataType);
        GetErrorText(R_Result);
        return R_Result;
    }
    #endregion//24.02.2015 UHF

    //--------------------------------------------------
    public int SetISOMode(byte index)
    {
            // Read-modify-write of block 129 with byte 13 set to index, followed by a 10 ms pause
            // and, after a successful write, a CPU reset. A failed read returns its code without
            // passing it to GetErrorText.
            ClearByteArray(ref Config_Array);
            R_Result = FEISC_0x80_ReadConfBlock(iReaderHnd, 0xFF, 129, Config_Array, iDataType);
            if (R_Result == 0)
            {
                Config_Array[13] = index;
                Delay(10);

                R_Result = FEISC_0x81_WriteConfBlock(iReaderHnd, 0xFF, 129, Config_Array, iDataType);
                GetErrorText(R_Result);
                if (R_Result == 0)
                {
                    Delay(10);
                    R_Result = FEISC_0x63_CPUReset(iReaderHnd, 0xFF);
                    GetErrorText(R_Result);
                }
            }
        return R_Result;
    }
    //--------------------------------------------------
    public string GetTransponderTyp(int iStatus)
    {
        string Result = string.Empty;
        int i = 0;

        try
        {
            // The decimal digits of iStatus are read again as hex: 3 stays 3, 84 becomes 0x84 =
            // 132 (FEDM_ISC_TR_TYPE_EPC_CLASS1_GEN2), and 64 becomes 100. A negative value such as
            // -5 produces "0x-5", which fails to parse and turns into -1, the unknown type.
            i = Convert.ToInt32("0x" + iStatus.ToString(), 16);
        }
        catch (Exception)
        {
            i = -1;
        }

        // Codes 9, 12, 14, 16 and 17 give an empty string rather than the unknown-type text.
        switch (i)
        {
            case FEDM_ISC_TR_TYPE_ICODE1:
                Result = FEDM_ISC_TR_NAME_ICODE1;
                break;
            case FEDM_ISC_TR_TYPE_TAGIT:
                Result = FEDM_ISC_TR_NAME_TAGIT;
                break;
            case FEDM_ISC_TR_TYPE_ISO15693:
                Result = FEDM_ISC_TR_NAME_ISO15693;
                break;
            case FEDM_ISC_TR_TYPE_ISO14443A:
                Result = FEDM_ISC_TR_NAME_ISO14443A;
                break;
            case FEDM_ISC_TR_TYPE_ISO14443B:
                Result = FEDM_ISC_TR_NAME_ISO14443B;
                break;
            case FEDM_ISC_TR_TYPE_EPC:
                Result = FEDM_ISC_TR_NAME_EPC;
                break;
            case FEDM_ISC_TR_TYPE_ICODE_UID:
                Result = FEDM_ISC_TR_NAME_ICODE_UID;
                break;
            case FEDM_ISC_TR_TYPE_JEWEL:
                Result = FEDM_ISC_TR_NAME_JEWEL;
                break;
            case FEDM_ISC_TR_TYPE_0x64:
                Result = FEDM_ISC_TR_NAME_ISO15693;
                break;
            case 9:
                Result = "";
                break;
            case 12:
                Result = "";
                break;
            case 14:
                Result = "";
                break;
            case 16:
                Result = "";
                break;
            case 17:
                Result = "";
                break;

            case FEDM_ISC_TR_TYPE_ISO18000_6_A:
                Result = FEDM_ISC_TR_NAME_ISO18000_6_A;
                break;
            case FEDM_ISC_TR_TYPE_ISO18000_6_B:
                Result = FEDM_ISC_TR_NAME_ISO18000_6_B;
                break;
            case FEDM_ISC_TR_TYPE_EM4222:
                Result = FEDM_ISC_TR_NAME_EM4222;
                break;
            case FEDM_ISC_TR_TYPE_EPC_CLASS1_GEN2:
                Result = FEDM_ISC_TR_NAME_EPC_CLASS1_GEN2;
                break;
            case FEDM_ISC_TR_TYPE_EPC_CLASS0:
                Result = FEDM_ISC_TR_NAME_EPC_CLASS0;
                break;
            case FEDM_ISC_TR_TYPE_EPC_CLASS1_GEN1:
                Result = FEDM_ISC_TR_NAME_EPC_CLASS1_GEN1;
                break;
            case FEDM_ISC_TR_TYPE_STM_SR176:
                {
                    Result = FEDM_ISC_TR_NAME_STM_SR176;
                    break;
                }
            case FEDM_ISC_TR_TYPE_STM_SRIxx:
                {
                    Result = FEDM_ISC_TR_NAME_STM_SRIxx;
                    break;
                }
            default:
                Result = "unbekannter Typ";
                break;
        }
        return Result;
    }
    //--------------------------------------------------
    public string GetReaderTyp(int istatus)
    {
        string Result = "";
        // Matches the decimal code directly, without the hex reinterpretation used for transponder
        // types. Code 20 returns the literal text "FEDM_RW_NAME_RW40_XX", and an unlisted code
        // such as 99 returns "unbekannter Typ".
        switch (istatus)
        {
            case FEDM_RW_TYPE_RW40_XX:
                Result = "FEDM_RW_NAME_RW40_XX";
                break;
            case FEDM_ISC_TYPE_ISCM01:
                Result = FEDM_ISC_NAME_ISCM01;
                break;
            case FEDM_ISC_TYPE_ISCM02:
                Result = FEDM_ISC_NAME_ISCM02;
                break;
            case FEDM_ISC_TYPE_ISCMU95:
                Result = FEDM_ISC_NAME_ISCMU95;
                break;
            case FEDM_ISC_TYPE_ISCM02_M8:
                Result = FEDM_ISC_NAME_ISCM02_M8;
                break;
            case FEDM_ISC_TYPE_ISCLR100:
                Result = FEDM_ISC_NAME_ISCLR100;
                break;
            case FEDM_ISC_TYPE_ISCLR200:
                Result = FEDM_ISC_NAME_ISCLR200;
                break;
            case FEDM_ISC_TYPE_ISCLR2000:
                Result = FEDM_ISC_NAME_ISCLR2000;
                break;
            case FEDM_ISC_TYPE_ISCLR2500_B:
                Result = FEDM_ISC_NAME_ISCLR2500_B;
                break;

            case FEDM_ISC_TYPE_ISCLR2500_A:
                Result = FEDM_ISC_NAME_ISCLR2500_A;
                break;

            case FEDM_ISC_TYPE_ISCLR1002:
                Result = FEDM_ISC_NAME_ISCLR1002;
                break;

            case FEDM_ISC_TYPE_ISCPRH101:
                Result = FEDM_ISC_NAME_ISCPRH101;
                break;

            case FEDM_ISC_TYPE_ISCPRH101_U:
                Result = FEDM_ISC_NAME_ISCPRH101_U;
                break;

            case FEDM_ISC_TYPE_ISCPRHD102:
                Result = FEDM_ISC_NAME_ISCPRHD102;
                break;

            case FEDM_ISC_TYPE_ISCPRH102:
                Result = FEDM_ISC_NAME_ISCPRH102;
                break;

            case FEDM_ISC_TYPE_ISCPRH100_U:
                Result = FEDM_ISC_NAME_ISCPRH100_U;
                break;

            case FEDM_ISC_TYPE_ISCPRH100:
                Result = FEDM_ISC_NAME_ISCPRH100;
                break;

            case FEDM_ISC_TYPE_ISCMR100_U:
                Result = FEDM_ISC_NAME_ISCMR100_U;
                break;

            case FEDM_ISC_TYPE_ISCMR100:
                Result = FEDM_ISC_NAME_ISCMR100;
                break;

            case FEDM_ISC_TYPE_ISCMR200:
                Result = FEDM_ISC_NAME_ISCMR200;
                break;

            case FEDM_ISC_TYPE_ISCMR101:
                Result = FEDM_ISC_NAME_ISCMR101;
                break;

            case FEDM_ISC_TYPE_ISCMR102:
                Result = FEDM_ISC_NAME_ISCMR102;
                break;

            case FEDM_ISC_TYPE_ISCMR101_U:
                Result = FEDM_ISC_NAME_ISCMR101_U;
                break;
            case FEDM_ISC_TYPE_CPRM02:
                Result = FEDM_ISC_NAME_CPRM02;
                break;
            case FEDM_ISC_TYPE_CPR02:
                Result = FEDM_ISC_NAME_CPR02;
                break;
            case FEDM_ISC_TYPE_CPR40_XX_U:
                Result = FEDM_ISC_NAME_CPR40_XX_U;
                break;
            case FEDM_ISC_TYPE_CPR40_XX:
                Result = FEDM_ISC_NAME_CPR40_XX;
                break;
            case FEDM_ISC_TYPE_CPR50_XX:
                Result = FEDM_ISC_NAME_CPR50_XX;
                break;
            case FEDM_ISC_TYPE_CPR44_XX:
                Result = FEDM_ISC_NAME_CPR44_XX;
                break;
            case FEDM_ISC_TYPE_CPR30_XX:
                Result = FEDM_ISC_NAME_CPR30_XX;
                break;
            case FEDM_ISC_TYPE_CPR52_XX:
                Result = FEDM_ISC_NAME_CPR52_XX;
                break;
            case FEDM_ISC_TYPE_CPR04_U:
                Result = FEDM_ISC_NAME_CPR04_U;
                break;
            case FEDM_ISC_TYPE_CPR46_XX:
                Result = FEDM_ISC_NAME_CPR46_XX;
                break;
            case FEDM_ISC_TYPE_CPR20_XX:
                Result = FEDM_ISC_NAME_CPR20_XX;
                break;
            case FEDM_ISC_TYPE_MAX50_XX:
                Result = FEDM_ISC_NAME_MAX50_XX;
                break;
            case FEDM_ISC_TYPE_MAX_STANDARD:
                Result = FEDM_ISC_NAME_MAX_STANDARD;
                break;
            case FEDM_ISC_TYPE_MAX_COMFORT:
                Result = FEDM_ISC_NAME_MAX_COMFORT;
                break;
            case FEDM_ISC_TYPE_ISCMU02:
                Result = FEDM_ISC_NAME_ISCMU02;
                break;
            case FEDM_ISC_TYPE_ISCMRU102:
                Result = FEDM_ISC_NAME_ISCMRU102;
                break;
            case FEDM_ISC_TYPE_ISCMRU200:
                Result = FEDM_ISC_NAME_ISCMRU200;
                break;
            case FEDM_ISC_TYPE_ISCLRU1000:
                Result = FEDM_ISC_NAME_ISCLRU1000;
                break;
            case FEDM_ISC_TYPE_ISCLRU2000:
                Result = FEDM_ISC_NAME_ISCLRU2000;
                break;
            case FEDM_ISC_TYPE_ISCLRU3000:
                Result = FEDM_ISC_NAME_ISCLRU3000;
                break;
            case FEDM_ISC_TYPE_MLC_COM:
                Result = FEDM_ISC_NAME_MLC_COM;
                break;
            case FEDM_ISC_TYPE_MLC_EMPS:
                Result = FEDM_ISC_NAME_MLC_EMPS;
                break;

            default:
                Result = "unbekannter Typ";
                break;
        }
        return Result;
    }
    //--------------------------------------------------
    private void SetReaderText(string Info_Text)
    {
        // Single point through which status texts reach subscribers; nothing happens when no
        // handler is attached.
        if (GetReaderText != null)
        {GetReaderText(Info_Text); }
    }
    //--------------------------------------------------
    public string GetSelretecErrorTextUSB(int iStatus)
    {
        // The library writes its text into a new 256-byte buffer. The decoded string keeps all 256
        // characters, so trailing '\0' characters follow the text. GetReaderText receives it as
        // "code/text".
        string Result = "";
        Byte[] error = new Byte[256];
        ClearByteArray(ref Error_Array);
        FEUSB_GetErrorText(iStatus, error);
        Result = ByteArrayToASCII(error);
        Info_Text = iStatus.ToString() + "/" + Result;
        SetReaderText(Info_Text);
        return Result;
    }
    //--------------------------------------------------
    public string GetSelretecErrorTextISC(int iStatus)
    {
        // Same as the USB variant, but the text comes from the reader library.
        string Result = "";
        Byte[] error = new Byte[256];
        ClearByteArray(ref Error_Array);
        FEISC_GetErrorText(iStatus, error);
        Result = ByteArrayToASCII(error);
        Info_Text = iStatus.ToString() + "/" + Result;
        SetReaderText(Info_Text);
        return Result;
    }
    //--------------------------------------------------
    public string GetErrorText_Ex(int istatus) 
    {
        string Result = string.Empty;
        return Result;
    }
    //--------------------------------------------------
    public string GetErrorText(int iStatus)
    {
        #region ErrorCode
        // Translates a status or error code into text locally, without asking any library.
        // Positive codes up to 148 are reader status values, -1000 to -1070 are serial errors,
        // -4000 to -4053 reader library errors, and -10001 to -23002 further port errors. USB
        // codes and anything unlisted fall to the default. LastErrorID is set even for 0, and
        // GetReaderText is raised every time.
        LastErrorID = iStatus;
        string Result = "";
        switch (iStatus)
        {
            case 0:
                Result = "OK";
                break;
            case 1:
                Result = "Reader: No Transponder selected";
                break;
            case 2:
                Result = "Transponder: CRC Error";
                break;
            case 3:
                Result = "Transponder: Write Error";
                break;
            case 4:
                Result = "Transponder: Adress Error";
                break;
            case 5:
                Result = "Reader: Wrong Transponder Type";
                break;
            case 6:
                Result = "Transponder: Read Error";
                break;
            case 7:
                Result = "Reader: Select Error";
                break;
            case 10:
                Result = "Reader: Transponder Changed";
                break;
            case 11:
                Result = "Transponder: Collision";
                break;
            case 12:
                Result = "Transponder: Weak Collision";
                break;
            case 13:
                Result = "Transponder: Halt Error";
                break;
            case 14:
                Result = "Reader: No New Selected Transponders";
                break;
            case 15:
                Result = "Reader: Busy";
                break;
            case 16:
                Result = "Reader: EEPROM Error";
                break;
            case 17:
                Result = "Reader: Parameter Range Error";
                break;
            case 128:
                Result = "Reader: Unknown Command";
                break;
            case 129:
                Result = "Reader: Protocol Length Error";
                break;
            case 130:
                Result = "Reader: Command not available";
                break;
            case 131:
                Result = "Reader: RF Communication Error";
                break;
            case 144:
                Result = "Reader: Data Buffer Overrun";
                break;
            case 146:
                Result = "Reader: No Valid Data";
                break;
            case 147:
                Result = "Reader: Data Buffer Overflow";
                break;
            case 148:
                Result = "Reader: Poll Buffer Overflow";
                break;
            case -1000:
                Result = "FECOM: Fehler beim Erstellen eines neuen Port-Objekts";
                break;
            case -1001:
                Result = "FECOM: Port-Handleliste ist leer";
                break;
            case -1002:
                Result = "FECOM: ein Zeiger ist Null, also ungültig";
                break;
            case -1003:
                Result = "FECOM: Speichermangel";
                break;
            case -1004:
                Result = "FECOM: nicht unterstützte Hardware.";
                break;
            case -1005:
                Result = "FECOM: Rückgabe FECOM_DetectPort, Port nicht vorhanden";
                break;
            case -1006:
                Result = "FECOM: nicht unterstützte Funktion oder Option";
                break;
            case -1010:
                Result = "FECOM: Fehler beim Öffnen des COM-Ports";
                break;
            case -1011:
                Result = "FECOM: Timeout beim Öffnen des COM-Ports";
                break;
            case -1012:
                Result = "FECOM: Fehlerhafter Parameter cPortNr in FECOM_OpenPort";
                break;
            case -1013:
                Result = "FECOM: der Port ist bereits geöffnet";
                break;
            case -1020:
                Result = "FECOM: Unbekannter Port-Handle";
                break;
            case -1021:
                Result = "FECOM: Der übergebene Port-Handle ist null";
                break;
            case -1022:
                Result = "FECOM: Der übergebene Port-Handle ist negativ";
                break;
            case -1023:
                Result = "FECOM: Der übergebene Port-Handle ist unbekannt";
                break;
            case -1030:
                Result = "FECOM: Timeout beim Lesen vom Port";
                break;
            case -1031:
                Result = "FECOM: Kein Sendeprotokoll übergeben";
                break;
            case -1032:
                Result = "FECOM: Fehler im Empfangsprozess";
                break;
            case -1033:
                Result = "FECOM: Fehler beim Initialisieren des Ports";
                break;
            case -1034:
                Result = "FECOM: Fehler beim Löschen des Empfangspuffers";
                break;
            case -1035:
                Result = "FECOM: Fehler beim Löschen des Sendepuffers";
                break;
            case -1036:
                Result = "FECOM: Fehler beim Ändern eines Port-Parameters";
                break;
            case -1037:
                Result = "FECOM: Fehler im Sendeprozess";
                break;
            case -1038:
                Result = "FECOM: Checksummen- und/oder Paritätsfehler";
                break;
            case -1039:
                Result = "FECOM_ERR_READ_PORT_PARA";
                break;
            case -1050:
                Result = "FECOM: Übergabeparameter ist nicht bekannt";
                break;
            case -1051:
                Result = "FECOM: Übergabeparameter zu groß oder zu klein";
                break;
            case -1052:
                Result = "FECOM: Ungerader Parameterstring übergeben";
                break;
            case -1053:
                Result = "FECOM: COM-Port-Nummer außerhalb des gültigen Wertebereichs";
                break;
            case -1054:
                Result = "FECOM: unbekannter Fehlercode";
                break;
            case -1070:
                Result = "FECOM: Überlauf im Empfangspuffer";
                break;
            case -4000:
                Result = "FEISC: Fehler beim Erzeugen eines neuen Leser-Objekts";
                break;
            case -4001:
                Result = "FEISC: Leere Leser-Liste";
                break;
            case -4002:
                Result = "FEISC: Zeiger auf Übergabeparameter ist NULL";
                break;
            case -4003:
                Result = "FEISC: Kein Systemspeicher mehr";
                break;
            case -4004:
                Result = "FEISC: unbekannter COM-Port";
                break;
            case -4005:
                Result = "FEISC: nicht unterstützte Funktion";
                break;
            case -4006:
                Result = "FEISC: keine USB-Unterstützung (z.B. unter NT4)";
                break;
            case -4007:
                Result = "FEISC: alte FECOM.DLL detektiert";
                break;
            case -4010:
                Result = "FEISC: Kein Datenwert vorhanden";
                break;
            case -4020: 
                Result = "FEISC: Reader-Handle ist unkekannt";
                break;
            case -4021: 
                Result = "FEISC: Der übergebene Leser-Handlle ist null";
                break;
            case -4022:
                Result = "FEISC: Der übergebene Leser-Handle ist negativ";
                break;
            case -4023:
                Result = "FEISC: Reader-Handle in Reader-Handleliste";
                break;
            case -4024:
                Result = "FEISC: Der übergebene Port-Handle ist negativ";
                break;
            case -4025: 
                Result = "FEISC: das erste Byte (MSB) im Port-Handle ist ungültig";
                break;
            case -4030: 
                Result = "FEISC: Protokoll-Längenfehler";
                break;
            case -4031: 
                Result = "FEISC: Protokoll-Checksummenfehler";
                break;
            case -4032:
                Result = "FEISC: Busy-Timeout";
                break;
            case -4050:
                Result = "FEISC: Unbekannter Übergabeparameter";
                break;
            case -4051:
                Result = "FEISC: Übergabeparameter außerhalb des gültigen Wertebereichs";
                break;
            case -4052:
                Result = "FEISC: Ungerader Parameterstring übergeben";
                break;
            case -4053:
                Result = "FEISC: Parameterstring ist zu lang";
                break;
            case -10001:
                Result = "COM-Port: unknown usual parameter";
                break;
            case -10002: 
                Result = "COM-Port: unknown port handle";
                break;
            case -10003: 
                Result = "COM-Port: to many ports open";
                break;
            case -10004:
                Result = "COM-Port: no more memory";
                break;
            case -10010:
                Result = "COM-Port: error in link identifier";
                break;
            case -10011: 
                Result = "COM-Port: syntax error in parameter";
                break;
            case -10012: 
                Result = "COM-Port: syntx error in value assignment";
                break;
            case -10013: 
                Result = "COM-Port: syntx error in adress assignment";
                break;
            case -10014:
                Result = "COM-Port: parameterstring is to long";
                break;
            case -10016: 
                Result = "COM-Port: input/output error";
                break;
            case -10017: 
                Result = "COM-Port: timeout";
                break;
            case -10018:
                Result = "COM-Port: buffer is to small for next block";
                break;
            case -10020: 
                Result = "COM-Port: value is out of range";
                break;
            case -10021: 
                Result = "COM-Port: unknown parameter";
                break;
            case -10022: 
                Result = "COM-Port: parameter is write protected";
                break;
            case -10099:
                Result = "COM-Port: not implemented";
                break;
            case -20001: 
                Result = "COM-Port: abort";
                break;
            case -20002: 
                Result = "COM-Port: modul not found";
                break;
            case -20003: 
                Result = "COM-Port: unknown driver modul";
                break;
            case -20005: 
                Result = "COM-Port: unknown protocol modul";
                break;
            case -20006: 
                Result = "COM-Port: modul is still pushed";
                break;
            case -20007: 
                Result = "COM-Port: missing adress";
                break;
            case -20008: 
                Result = "COM-Port: missing protocol";
                break;
            case -21000: 
                Result = "COM-Port: line is not ready";
                break;
            case -21001:
                Result = "COM-Port: timeout while connecting";
                break;
            case -21002: 
                Result = "COM-Port: wrong network adress";
                break;
            case -21003:
                Result = "COM-Port: dial locked";
                break;
            case -21004: 
                Result = "COM-Port: no dialtone";
                break;
            case -21005: 
                Result = "COM-Port: <listen fehlgeschlagen>";
                break;
            case -21006:
                Result = "COM-Port: abnormal disconnect";
                break;
            case -22000:
                Result = "COM-Port: protocol error";
                break;
            case -23001:
                Result = "COM-Port: access denied";
                break;
            case -23002:
                Result = "COM-Port: authorization error";
                break;
            default:
                Result = "unbekannter Fehlercode";
                break;
        }
        #endregion//Geneneral Errortext

        // The report has the form "code/text", for example "-1030/FECOM: Timeout beim Lesen vom
        // Port".
        Info_Text = iStatus.ToString()+"/"+Result;
        SetReaderText(Info_Text);
        return Result;
    }

    //--------------------------------------------------
    private void AddEvent()
    {
        // Attaches the Tick handler once per New_Init call. A second New_Init adds a second
        // handler, which also just switches the timer off.
        RepeatTimer.Tick+=new EventHandler(RepeatTimer_Tick);
    }
    //--------------------------------------------------
    private void RepeatTimer_Tick(object sender, EventArgs e)
    {
        // Switching the timer off on its first Tick makes it one-shot; GetUID_Repeat watches
        // Enabled to notice that moment.
        RepeatTimer.Enabled = false;
    }

    //--------------------------------------------------
    public void New_Init()
    {
        // Buffer sizes match the request layouts built elsewhere: UID_Array 12, UID_Array24 19,
        // Key_Array 10, SelMifare_Array 10, ReadMi_Array 4 and cReqData 2 bytes. Calling New_Init
        // again discards any results held in these arrays.
        Read_Array = new byte[256];
        Write_Array = new byte[256];
        My_ComArray = new byte[4];
        Config_Array = new byte[14];
        cReqData = new byte[2];
        cRspData = new byte[512];
        Info_Array = new byte[512];
        UID_Array = new byte[12];
        UID_Array24 = new byte[19];
        Key_Array = new byte[10];
        SelMifare_Array = new byte[10];

        // 17 bytes for the replies to the FECOM_DoPortCmd line queries.
        Value_Array = new byte[17];

        InfoReader = new string[6];
        ReadMi_Array = new byte[4];
        WriteMi_Array = new byte[22];
        Error_Array = new byte[256];
        AddEvent();
    }

} //class RFIDSelretec
