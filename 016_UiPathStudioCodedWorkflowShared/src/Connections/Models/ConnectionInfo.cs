/*
 * Immutable record pairing a connector and connection type name with a Type.
 */
using System;

namespace UiPath.Studio.CodedWorkflow.Shared.Connections.Models;

internal record ConnectionInfo(string Connector, string ConnectionTypeName, Type Type);
