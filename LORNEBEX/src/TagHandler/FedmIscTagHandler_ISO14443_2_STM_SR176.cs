/*
 * A handler for STM SR176 tags: it hands its type constant to the ISO 14443-2 base and sets the
 * display name.
 */
namespace LORNEBEX.TagHandler
{
    public class FedmIscTagHandler_ISO14443_2_STM_SR176 : FedmIscTagHandler_ISO14443_2
    {
        public FedmIscTagHandler_ISO14443_2_STM_SR176(FedmIscReader iscReader, FedmIsoTableItem tabItem)
            : base(iscReader, TYPE_ISO14443_2_STM_SR176, tabItem)
        {
            tagName = "ISO 14443-2 Type B : STM SR176";
        }
    }
}
