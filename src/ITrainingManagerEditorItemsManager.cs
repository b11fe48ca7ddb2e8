/*
 * Generic editor item manager: items of type T keyed by ids of type U, plus validation.
 */
using TellaDor;

interface ITrainingManagerEditorItemsManager<T, U>
{
    void Init(ExerciseTemplate et);

    void SetItem(T item);

    U AddOrModify(T item);

	T GetItem(U id);

	void DeleteItem(U id);

	int Validate();

	bool Unique(string name);
}
