/// <summary>
/// Mode passed with Messenger broadcasts; every broadcast here that passes a mode uses
/// DONT_REQUIRE_LISTENER.
/// </summary>
public enum MessengerMode
{
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER,
}
