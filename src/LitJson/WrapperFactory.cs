/*
 * Parameterless delegate that LitJson calls to obtain an IJsonWrapper instance.
 */
namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory();
}
