/// <summary>
/// Declares saving, with a save-as flag, plus deleting and loading files by name.
/// </summary>
public interface IFileOperations
{
    void SaveData(bool saveAs);

    void DeleteFile(string fileName);

    void LoadFile(string fileName);
}
