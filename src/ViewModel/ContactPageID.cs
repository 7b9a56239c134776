namespace ContactTechnicalSupport.ViewModel
{
    /// <summary>
    /// The pages of the contact windows: the form, the transfer, the success page, the error
    /// overlay and the chat.
    /// </summary>
    public enum ContactPageID
    {
        STEP_1,
        STEP_2,
        STEP_3,
        EXCEPTION,
        CHAT
    }

    public delegate void ContactNavigateDelegate(ContactPageID pageID);
}
