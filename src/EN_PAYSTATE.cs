// Result of an SDK payment. SdkManager sends e_success or e_failed; the receivers spell success in
// several ways, which all name the same value.
public enum EN_PAYSTATE
{
    e_failed = 0,
    e_success = 1,
    e_SUCCESS = e_success,
    e_Sucess = e_success,
    PAYSTATE_SUCCESS = e_success,
    Complete = e_success,
}
