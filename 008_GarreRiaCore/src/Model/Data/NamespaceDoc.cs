namespace GarreRia.Core.Model.Data
{
    // PersonListViewModel imports this namespace; nothing it reads is declared here.
}
