/*
 * The protobuf layout of a value-pack offer. The ProtoMember numbers fix the wire format, so
 * changing them breaks reading data already encoded.
 */
namespace Belsavel.Game
{
    using System;
    using System.Collections.Generic;
    using Belsavel.CurrencyShop;
    using Belsavel.Core.GameContext;
    using Belsavel.Core.Protobuf;
    using ProtoBuf;
    using UI;
    using UnityEngine;

    [Serializable, ProtoContract]
    public class ValuePackMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public string iconImage;
        [ProtoMember(2)]
        public int endTime;
        [ProtoMember(3)]
        public string productId;
        [ProtoMember(4)]
        public int discount;
        [ProtoMember(5)]
        public string oldProductId;
        [ProtoMember(6)]
        public int bundlePackItemId;
        [ProtoMember(7)]
        public List<ValuePackItemMessage> valuePackItems;
    }
}
