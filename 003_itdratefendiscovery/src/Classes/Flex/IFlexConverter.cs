/*
 * Contract for a converter device that holds one chosen working protocol, exposes the internal
 * protocols that go with it, and gives its firmware folder and newest firmware file.
 */
using System;
using System.Collections.Generic;

namespace it.dratefen.discovery.Classes.Flex
{
    interface IFlexConverter
    {
        List<Protocol> InternalProtocols { get; }
        Protocol WorkingProtocol { get; set; }
        string GetWorkingProtocolFwPath { get; }
        String GetMostRecentFwPath();
    }
}
