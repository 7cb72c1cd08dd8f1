//! @brief Receives the answer given in a modal dialog box.
public interface IDialogBoxListener
{
    //! @brief Gets called when the user clicks the 'accept' button on a modal dialog box
    void OnDialogAcceptButtonPressed(int inDialogID);

    //! @brief Gets called when the user clicks the 'cancel' button on a modal dialog box
    void OnDialogCancelButtonPressed(int inDialogID);
}
