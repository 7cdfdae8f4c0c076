// FedmIscCoreConstants is the name the BRM table item uses for the reader constants.
global using FedmIscCoreConstants = LORNEBEX.FedmIscReaderConst;
