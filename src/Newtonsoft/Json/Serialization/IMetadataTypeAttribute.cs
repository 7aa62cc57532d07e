/*
 * Internal interface with one read-only Type property, MetadataClassType.
 */
using System;
namespace Newtonsoft.Json.Serialization
{
  internal interface IMetadataTypeAttribute
  {
    Type MetadataClassType { get; }
  }
}
