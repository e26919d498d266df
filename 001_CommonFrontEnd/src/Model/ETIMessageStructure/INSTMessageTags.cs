namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Tags of the institution requests that are sent straight from their windows; each is the
    /// request's message type (Profile/MessageTypes.ini), which the server echoes in its reply.
    /// </summary>
    public enum EInstituteMessageTag : uint
    {
        EINSTMIS_REQUEST = 4070,
        EAPPLICATION_EODBOD_REQUEST = 4071
    }

    /// <summary>
    /// Tags of the institution settings requests.
    /// </summary>
    public enum INSTMessageID : uint
    {
        InstitutionUpdateSettings = 4029
    }
}
