/*
 * Declares a parameterless factory delegate whose result is an IJsonWrapper.
 */
namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory();
}
