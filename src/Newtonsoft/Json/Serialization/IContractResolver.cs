/*
 * Maps a Type to a JsonContract through a single method.
 */
using System;
namespace Newtonsoft.Json.Serialization
{
  public interface IContractResolver
  {
    JsonContract ResolveContract(Type type);
  }
}
