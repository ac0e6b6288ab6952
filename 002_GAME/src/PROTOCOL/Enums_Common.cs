/*
 * Two result-code enums, each with zero as its only success value.
 */
namespace PROTOCOL
{
	public enum eERROR_CODE
	{
		SUCCESS = 0
	}
	public enum ERROR_CODE
	{
		ERROR_SUCCESS = 0
	}
}
