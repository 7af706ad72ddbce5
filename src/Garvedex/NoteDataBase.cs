/*
 * Holds an integer id, -1 until set, beside an untyped data payload.
 */
namespace Garvedex
{
	public class NoteDataBase
	{
		public NoteDataBase (){}

		public int id  =	-1;
		
		public object data = new object(); 

	}


}
