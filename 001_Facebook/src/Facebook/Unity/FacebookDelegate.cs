/*
 * Generic callback type that receives a result implementing IResult.
 */
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
