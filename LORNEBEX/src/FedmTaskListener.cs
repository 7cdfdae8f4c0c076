/*
 * Declares callbacks an implementer receives for new tags, notifications, reader diagnostics,
 * people-counter counts, and SAM, APDU and queue responses. Every callback except the
 * people-counter one takes an int error code.
 */
namespace LORNEBEX
{
    public interface FedmTaskListener
    {
        void OnNewTag(int iError);

        void OnNewNotification(int iError, string ip, uint portNr);

        void OnNewReaderDiagnostic(int iError, string ip, uint portNr);

        void onNewPeopleCounterEvent(uint counter1, uint counter2, uint counter3, uint counter4, string ip, uint portNr, uint busAddress);

        void OnNewSAMResponse(int iError, byte[] responseData);

        void OnNewApduResponse(int iError);

        void OnNewQueueResponse(int iError);
    }
}
